/*
 * Lets subclasses report progress text: a caller registers one MessageHandler, and MessageShow
 * forwards each message to it or does nothing when none is set.
 */
namespace ZenbeNia.Web.Core
{
    /// <summary>
    /// 消息基类: 进度消息交给调用方设置的方法显示
    /// </summary>
    public abstract class AbstractMessage
    {
        private MessageHandler _message;

        public void MessageMethod(MessageHandler method)
        {
            _message = method;
        }

        protected void MessageShow(string message)
        {
            if (_message != null)
            {
                _message(message);
            }
        }
    }
}
