/*
 * Describes one function item: its id, key, caption, permission and property tables, image, and
 * the action groups that trigger it, with custom serialization through ISerializable. ActionGroups
 * is created lazily and is never written by GetObjectData. ActionInfos flattens those groups into
 * a new dictionary on each read. Glyph converts between the stored image bytes and an Image in
 * both directions, so assigning an image also updates the bytes that serialization writes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AsGoodAsItGets.System.Runtime.Serialization;
using Furious.Common;


namespace Selvirio.Business
{
    /// <summary>
    /// 功能项
    /// </summary>
    [Serializable()]
    public class FunctionalInfo : ISerializable
    {
        /// <summary>
        /// GetObjectData does not write this field and the serialization constructor does not set
        /// it. A deserialized item therefore starts with no action groups until ActionGroups
        /// creates an empty list.
        /// </summary>
        [NonSerialized]
        private List<ActionInfoGroup> actionGroups;
        
        /// <summary>
        /// 该功能对应所定义的操作
        /// </summary>		
        public List<ActionInfoGroup> ActionGroups
        {
            get
            {
                // This is a double-checked lock on this instance. The outer test skips locking
                // once the list exists, and the inner test stops two threads from each creating a
                // list.
                if (actionGroups == null)
                {
                    lock (this)
                    {
                        if (actionGroups == null)
                        {
                            actionGroups = new List<ActionInfoGroup>();
                        }
                    }
                }
                return actionGroups;
            }
        }

      
        /// <summary>
        /// 功能项ID
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// 功能项编号
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 外观标题
        /// </summary>
        private string caption;

        /// <summary>
        /// 标题
        /// </summary>
        public string Caption
        {
            get
            {
                // Unlike the group caption, the resolved local name is not stored. Each read with
                // an empty caption resolves it again from the current properties.
                if (string.IsNullOrEmpty(caption))
                {
                    return Global.Instance.ContainerAdapter.Resolve<IHelper>().GetLocalName(properties);
                }

                return caption;
            }

            set
            {
                caption = value;
            }
        }

        /// <summary>
        /// 提供触发操作的方式
        /// </summary>
        public IgnoreCaseDictionary<ActionInfo> ActionInfos
        {
            get
            {
                // A new dictionary is built on every read, so adding to or removing from the
                // result does not change ActionGroups. Entries are merged group by group, in list
                // order.
                IgnoreCaseDictionary<ActionInfo> actionInfos = new IgnoreCaseDictionary<ActionInfo>();

                foreach (var actionGroupInfo in ActionGroups)
                {
                    foreach (KeyValuePair<string, ActionInfo> pair in actionGroupInfo)
                    {
                        actionInfos.Add(pair.Key, pair.Value);
                    }
                }
                return actionInfos;
            }
        }

        /// <summary>
        /// 指定的权限
        /// true表示可以访问，否则不可以访问
        /// </summary>
        private readonly IgnoreCaseDictionary<bool> permissions = new IgnoreCaseDictionary<bool>();

        /// <summary>
        /// 附加属性
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        /// <summary>
        /// 附加属性
        /// </summary>
        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// 指定的权限
        /// true表示可以访问，否则不可以访问
        /// </summary>
        public IgnoreCaseDictionary<bool> Permissions
        {
            get { return permissions; }
        }

        /// <summary>
        /// 外观图像
        /// </summary>
        public byte[] GlyphData { get; set; }

        /// <summary>
        /// 外观图像
        /// </summary>
        private Image glyph;

        /// <summary>
        /// 外观图像
        /// </summary>
        public Image Glyph
        {
            get
            {
                // Bytes are decoded only while no image is cached. Once set, the cached Image is
                // returned even after GlyphData changes.
                if (GlyphData != null && GlyphData.Length > 0 && glyph == null)
                {
                    // The stream stays open for the lifetime of the image, as Image.FromStream requires.
                    MemoryStream stream = new MemoryStream(GlyphData);
                    glyph = Image.FromStream(stream);
                }
                return glyph;
            }
            set
            {
                glyph = value;
                if (glyph == null)
                    return;

                using (MemoryStream stream = new MemoryStream())
                {
                    // The image is re-encoded as PNG whatever its original format. After a
                    // non-null assignment, GlyphData holds PNG bytes, and those are what
                    // GetObjectData writes.
                    glyph.Save(stream, ImageFormat.Png);
                    GlyphData = stream.ToArray();
                }
            }
        }


        public FunctionalInfo() { }

        /// <summary>
        /// The given list is stored as is, without a copy, so changes the caller later makes to it
        /// show up in ActionGroups.
        /// </summary>
        public FunctionalInfo(List<ActionInfoGroup> actionGroups)
        {
            this.actionGroups = actionGroups;
        }

        #region 序列化特性

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Keys "1" to "6" must stay in step with the serialization constructor. Caption is
            // written from the field, so a caption never assigned is stored as null and resolved
            // again from properties after loading.
            info.AddValue("1", properties);
            info.AddValue("2", permissions);
            info.AddValue("3", Id);
            info.AddValue("4", Key);
            info.AddValue("5", caption);
            info.AddValue("6", GlyphData);
        }

        public FunctionalInfo(SerializationInfo info, StreamingContext context)
        {
            properties = (IgnoreCaseHashtable)info.GetValue("1", typeof(IgnoreCaseHashtable));
            permissions = (IgnoreCaseDictionary<bool>)info.GetValue("2", typeof(IgnoreCaseDictionary<bool>));
            Id = (Guid)info.GetValue("3", typeof(Guid));
            Key = info.GetString("4");
            caption = info.GetString("5");
            GlyphData = (byte[])info.GetValue("6", typeof(byte[]));
        }

        #endregion
    }
}
