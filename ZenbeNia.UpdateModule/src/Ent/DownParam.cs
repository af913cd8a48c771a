/*
 * Bundles one download item with the window handle to notify about it, so both travel as a single
 * object; the static OldVerToNewVer is shared by all instances.
 */
using System;

namespace ZenbeNia.UpdateModule.Ent
{
    public class DownParam
    {
        public static string OldVerToNewVer;//用于存储当前版本及新版本号
        private DownItemEnt _ent;
        private IntPtr _handler;
        public DownParam(DownItemEnt ent,IntPtr handler)
        {
            _ent = ent;
            _handler = handler;
        }
        //下载文件信息
        public DownItemEnt DownItem
        {
            get { return _ent; }
        }
        //消息通知handler
        public IntPtr Handler
        {
            get { return _handler; }
        }
    }
}
