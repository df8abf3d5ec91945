/*
 * Describes one node in a tree of function groups. Each group holds child groups, child function
 * items, a property table and optional image bytes, and it serializes itself through
 * ISerializable. Caption and Glyph are computed lazily, from the property table and the image
 * bytes, and the results are kept in fields. GetObjectData and the serialization constructor carry
 * only the stored data, under the keys "1" to "5". CanRemove walks the subtree to decide whether
 * any function item hangs below the group.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using AsGoodAsItGets.System.Runtime.Serialization;
using Furious.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// Because the class is [Serializable] and also implements ISerializable, the formatter calls
    /// GetObjectData and the (SerializationInfo, StreamingContext) constructor instead of copying
    /// fields itself.
    /// </summary>
    [Serializable()]
    public class FuncationalGroupInfo : ISerializable
    {
        /// <summary>
        /// Glyph的图像数据
        /// </summary>
        private byte[] glyphData;

        /// <summary>
        /// 功能组编号
        /// </summary>
        public Guid GroupID { get; set; }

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
                // The resolved name is stored in caption, so later edits to Properties do not
                // change it. An empty result is resolved again on the next read. Caption has no
                // setter, so this lookup is the only way caption gets a value.
                if (string.IsNullOrEmpty(caption))
                {
                    // IHelper is resolved from the global container on each lookup, and
                    // GetLocalName receives the whole property table.
                    caption = Global.Instance.ContainerAdapter.Resolve<IHelper>().GetLocalName(properties);
                }

                return caption;
            }
        }

        /// <summary>
        /// Glyph的图像数据
        /// </summary>
        public byte[] GlyphData
        {
            get { return glyphData; }
            set { glyphData = value; }
        }

        /// <summary>
        /// Glyph的图像
        /// </summary>
        private Image glyph;

        /// <summary>
        /// Glyph的图像
        /// </summary>
        public Image Glyph
        {
            get
            {
                // Bytes are decoded only while no image is cached. After that, the cached Image is
                // returned even if GlyphData is replaced.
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
                // Only the cached image changes here; glyphData, which GetObjectData stores, keeps
                // its bytes.
                glyph = value;
            }
        }

        /// <summary>
        /// True only when the group holds no function items and every child group is itself
        /// removable, checked recursively. Example: group A has child B, and B holds one
        /// FunctionalInfo, so B returns false and A returns false. If B and all its descendants
        /// hold no items, A returns true.
        /// </summary>
        internal bool CanRemove
        {
            get
            {
                if (ChildFunctionals.Count > 0)
                    return false;
                else
                {
                    if (ChildGroups.Count > 0)
                    {
                        foreach (FuncationalGroupInfo funcationalGroupInfo in ChildGroups)
                        {
                            if (!funcationalGroupInfo.CanRemove)
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }
            }
        }

        /// <summary>
        /// 附加属性
        /// </summary>
        readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        /// <summary>
        /// 附加属性
        /// </summary>
        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// 子功能组
        /// </summary>
        readonly IList<FuncationalGroupInfo> childGroups = new List<FuncationalGroupInfo>();

        /// <summary>
        /// 子功能组
        /// </summary>
        public IList<FuncationalGroupInfo> ChildGroups
        {
            get { return childGroups; }
        }

        /// <summary>
        /// 子功能
        /// </summary>
        readonly IList<FunctionalInfo> childFunctionals = new List<FunctionalInfo>();

        /// <summary>
        /// 子功能
        /// </summary>
        public IList<FunctionalInfo> ChildFunctionals
        {
            get { return childFunctionals; }
        }


        #region 序列化特性

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Keys "1" to "5" must match those read by the serialization constructor. Caption and
            // the decoded image are not stored, so after loading, Caption is resolved again from
            // properties and Glyph is decoded again from glyphData.
            info.AddValue("1", properties);
            info.AddValue("2", childGroups);
            info.AddValue("3", childFunctionals);
            info.AddValue("4", glyphData);
            info.AddValue("5", GroupID);
        }


        /// <summary>
        /// 描述指定的功能项
        /// </summary>
        public FuncationalGroupInfo() { }

        public FuncationalGroupInfo(SerializationInfo info, StreamingContext context)
        {
            // The readonly fields are assigned directly here, which replaces the instances created
            // by their field initializers with the deserialized ones.
            properties = (IgnoreCaseHashtable)info.GetValue("1", typeof(IgnoreCaseHashtable));
            childGroups = (IList<FuncationalGroupInfo>)info.GetValue("2", typeof(IList<FuncationalGroupInfo>));
            childFunctionals = (IList<FunctionalInfo>)info.GetValue("3", typeof(IList<FunctionalInfo>));
            glyphData = (byte[])info.GetValue("4", typeof(byte[]));
            GroupID = (Guid)info.GetValue("5", typeof(Guid));
        }

        #endregion

    }
}
