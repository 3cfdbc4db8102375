/*
 * Pairs a name string with a value string. Converting the pair to a string yields only Name, so
 * wherever it is displayed as text the name shows while the value travels with it.
 */
namespace QuateVo
{
    class NameValuePair
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _value;
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public NameValuePair()
        {
        }

        /// <summary>
        /// Sets both fields directly; the parameterless constructor leaves both null.
        /// </summary>
        public NameValuePair(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
