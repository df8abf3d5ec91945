/*
 * Saves and restores a ListView's column widths as attributes of a child element under an XML
 * configuration element. Create binds the element and the list view, ReadLayout applies the stored
 * widths to the columns, and WriteLayout records the current widths. Both find the child by
 * passing childKey to SelectSingleNode relative to the configuration element. Changes are made
 * only to the in-memory XML.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace Selvirio.Inventory
{
    /// <summary>
    /// 界面布局辅助（当前主要是控件的尺寸设置）
    /// </summary>
    public class ListViewLayoutHelper
    {
        /// <summary>
        /// 配置节点
        /// </summary>
        XmlElement configElement;

        /// <summary>
        /// 要进行布局的ListView
        /// </summary>
        ListView listView;

        /// <summary>
        /// 构造函数
        /// </summary>
        private ListViewLayoutHelper()
        {
        }

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="configElement">配置节点</param>
        /// <param name="listView">进行布局的ListView</param>
        /// <returns>创建的实例</returns>
        public static ListViewLayoutHelper Create(XmlElement configElement, ListView listView)
        {
            // The private constructor forces callers through Create; arguments are not checked, so
            // a null only fails later when a layout method runs.
            ListViewLayoutHelper helper = new ListViewLayoutHelper();
            helper.configElement = configElement;
            helper.listView = listView;
            return helper;
        }

        /// <summary>
        /// 配置节点
        /// </summary>
        public XmlElement ConfigElement
        {
            get { return configElement; }
        }

        /// <summary>
        /// 要进行布局的控件
        /// </summary>
        public ListView ListView
        {
            get { return listView; }
        }

        /// <summary>
        /// 读取界面布局
        /// </summary>
        /// <param name="childKey">子节点名称</param>
        public void ReadLayout(string childKey)
        {
            XmlNode widthSetting = configElement.SelectSingleNode(childKey);
            if (widthSetting == null)
            {
                // Without a saved node, every column is reset to a default width of 60.
                for (int i = 0; i < listView.Columns.Count; i++)
                {
                    listView.Columns[i].Width = 60;
                }
                return;
            }

            for (int i = 0; i < listView.Columns.Count; i++)
            {
                // Attribute names are 1-based, so column 0 reads "col1". A missing or non-numeric
                // value makes Convert.ToInt32 throw, and that column falls back to 60.
                string width = ((XmlElement)widthSetting).GetAttribute(string.Format("col{0}", i + 1));
                int wValue;
                try
                {
                    wValue = Convert.ToInt32(width);
                }
                catch (Exception)
                {
                    wValue = 60;
                }
                listView.Columns[i].Width = wValue;
            }
        }

        /// <summary>
        /// 写入界面布局的信息
        /// </summary>
        /// <param name="childKey">子节点名称</param>
        public void WriteLayout(string childKey)
        {
            XmlElement widthSetting = (XmlElement)configElement.SelectSingleNode(childKey);
            // A new child is created only when the configuration element belongs to a document. In
            // that case childKey must be a valid element name, not a path.
            if (widthSetting == null && configElement.OwnerDocument != null)
            {
                widthSetting = configElement.OwnerDocument.CreateElement(childKey);
                configElement.AppendChild(widthSetting);
            }

            if (widthSetting != null)
            {
                for (int i = 0; i < listView.Columns.Count; i++)
                {
                    // Existing attributes are overwritten, while attributes for column numbers
                    // beyond the current count are left in place.
                    widthSetting.SetAttribute(string.Format("col{0}", i + 1),
                        listView.Columns[i].Width.ToString());
                }
            }
        }
    }
}
