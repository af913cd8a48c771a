/*
 * Exception that writes its message to the log on construction, along with itself or the inner
 * exception.
 */
using System;

namespace ZenbeNia.Web.Client
{
    public class WebClientException:Exception
    {
        public WebClientException(String errmsg):base(errmsg)
        {
            Log.WriteLog(errmsg,this);
        }
        public WebClientException(String errmsg, Exception e):base(errmsg,e)
        {
            Log.WriteLog(errmsg,e);
        }
    }
}
