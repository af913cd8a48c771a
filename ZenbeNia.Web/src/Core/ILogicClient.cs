/*
 * Base for the client transfer logic. Its constructor creates the data-access type named by the
 * configured provider (with ".dll" removed), initialises it with the configured connection string
 * and registers it with DalFactory. Subclasses then share _dal, the ClientXml settings, a
 * ResultAnalysis bound to them, and the ParamsCollection and Params commands.
 */
using System;
using System.Collections.Generic;

using ZenbeNia.Web.Utility;
using ZenbeNia.Data;

namespace ZenbeNia.Web.Core
{
    public abstract class ILogicClient : AbstractMessage
    {
        protected const String DBNULL="NULL";
        protected Web.Analysis.ClientXml cxml = Web.Analysis.ClientXml.Instance;
        protected List<String> ParamsCollection = new List<String>();
        protected String Params = String.Empty;
        protected ResultAnalysis Analysis = new ResultAnalysis(Web.Analysis.ClientXml.Instance);
        protected IDALayer _dal;
        public ILogicClient() :
            base()
        {
            // Type.GetType returns null for an unknown name, and then CreateInstance throws.
            _dal = (IDALayer)Activator.CreateInstance(Type.GetType(StringFormat.Replace(cxml.ProviderName,".dll",String.Empty)));
            _dal.Init(cxml.ConnectionString);
            DalFactory.SetProvider(_dal);
        }

        public abstract String WebUpload(String param);
        public abstract String WebUploadComplete();
        public abstract void HttpDownload(String param,List<String> localfile);
        public abstract string WebDownload(String param, TableList tables);
        public abstract string WebDownload(String param,String content);
    }
}
