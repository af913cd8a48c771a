/*
 * Adapts a privately owned DefaultLogicClient, created together with each ClientLogic, to the
 * ILogicClient members. HttpDownload forwards its call to it after wrapping the parameter.
 */
using System;
using System.Collections.Generic;
using ZenbeNia.Web;
using ZenbeNia.Web.Client;
using ZenbeNia.Web.Core;

namespace Tallafen.Bll
{
    public sealed class ClientLogic : ILogicClient
    {
        private DefaultLogicClient clientLogic = new DefaultLogicClient();

        public override void HttpDownload(string param, List<string> localfile)
        {
            // The doubled braces produce literal braces, so the param "abc" becomes
            // "__Default|{abc}". The local file list is passed through as given.
            clientLogic.HttpDownload(string.Format("__Default|{{{0}}}", param), localfile);
        }

        public override string WebDownload(string param, string content)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string WebDownload(string param, TableList tables)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string WebUpload(string param)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string WebUploadComplete()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
