/*
 * Builds a request parameter string. Each Push appends "{key:v1,v2}" with ';' between entries, and
 * Finish returns the text, by default prefixed with "__Default|". For example, Push("A",
 * {"1","2"}) then Push("B", null) gives "__Default|{A:1,2};{B}".
 */
using System.Text;

namespace ZenbeNia.Web.Utility
{
    /// <summary>
    /// 终端请求参数: "__Default|{Key:v1,v2};{Key2}"
    /// </summary>
    public class ClientParameter
    {
        private StringBuilder _param = new StringBuilder();

        public ClientParameter Push(string key, string[] values)
        {
            if (_param.Length > 0)
            {
                _param.Append(';');
            }
            _param.Append('{').Append(key);
            // Null or empty values write the key alone, with no colon.
            if (values != null && values.Length > 0)
            {
                _param.Append(':').Append(string.Join(",", values));
            }
            _param.Append('}');
            return this;
        }

        public string Finish()
        {
            return Finish(true);
        }

        /// <summary>
        /// isDefault: 加 "__Default|" 前缀, 由默认逻辑处理; 否则交给设置的逻辑层
        /// </summary>
        public string Finish(bool isDefault)
        {
            return isDefault ? "__Default|" + _param.ToString() : _param.ToString();
        }
    }
}
