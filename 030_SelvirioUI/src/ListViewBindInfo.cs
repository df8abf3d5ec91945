/*
 * Bundles what is needed to show operation responses in one ListView: the control, the delegate
 * that builds a ListViewItem from an OperationResponse, the show mode and the delete mode. The
 * control, the delegate and the delete mode can only be set through the constructor, while
 * PackageShowMode can also be changed afterwards.
 */
using System;
using System.Windows.Forms;
using Selvirio.Business;

namespace Selvirio.UI
{
    public class ListViewBindInfo
    {
        private ListView bindControl;
        private Func<OperationResponse, ListViewItem> listViewItemCreateFunc;
        private PackageShowMode packageShowMode;
        private ViewItemDeleteMode itemDeleteMode;


        /// <summary>
        /// No argument is checked, so a null control or delegate is stored as given and only fails
        /// when a caller uses it.
        /// </summary>
        public ListViewBindInfo(ListView listView, Func<OperationResponse, ListViewItem> listViewItemCreateFunc,
                PackageShowMode packageShowMode, ViewItemDeleteMode deleteMode)
        {

            this.BindControl = listView;
            this.ListViewItemCreateFunc = listViewItemCreateFunc;
            this.PackageShowMode = packageShowMode;
            this.ItemDeleteMode = deleteMode;

        }

        /// <summary>
        /// 绑定的ListView控件
        /// </summary>
        public ListView BindControl
        {
            get { return this.bindControl; }
            private set
            {
                this.bindControl = value;
            }
        }


        /// <summary>
        /// 创建列表的方法。该方式可以调用多次，只要在创建列表的时候制定辛苦的。用于共享视图
        /// </summary>
        public Func<OperationResponse, ListViewItem> ListViewItemCreateFunc
        {
            get { return this.listViewItemCreateFunc; }
            private set { this.listViewItemCreateFunc = value; }
        }


        /// <summary>
        /// 默认的显示结果
        /// </summary>
        public PackageShowMode PackageShowMode
        {
            get { return this.packageShowMode; }
            // This is the only public setter, so the show mode of an existing instance can be
            // switched after construction.
            set { this.packageShowMode = value; }
        }

        /// <summary>
        /// 删除视图相关的数据的标记模式
        /// </summary>
        public ViewItemDeleteMode ItemDeleteMode
        {
            get
            {
                return itemDeleteMode;
            }

            private set
            {
                itemDeleteMode = value;
            }
        }


    }
}
