/*
 * Holds one combo box entry: Text is what the user sees, Value is the string used for matching and
 * binding, and Tag keeps the object the entry was built from.
 */
namespace Selvirio.UI
{
    public class ComboBoxItem
    {
        private string _text;
        /// <summary>
        /// 显示值
        /// </summary>
        public string Text
        {
            get
            {
                return this._text;
            }
            set
            {
                this._text = value;
            }
        }

        private string _value;
        /// <summary>
        /// 绑定值
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

        private object _tag;
        /// <summary>
        /// 绑定对象
        /// </summary>
        public object Tag
        {
            get
            {
                return this._tag;
            }
            set
            {
                this._tag = value;
            }
        }

        /// <summary>
        /// The ComboBox draws each item through ToString, so the display text is Text, not Value.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
