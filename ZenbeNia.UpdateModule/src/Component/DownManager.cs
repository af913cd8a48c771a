/*
 * Shows a scrollable stack of download items and schedules them so that at most DownCount run at
 * once. Each added item gets the handle of the WMDown message window this panel creates. When an
 * item posts WM_SUCCESS there, WMDown calls DownloadSingleComplete, which frees a slot and starts
 * the next pending item through DownStart(false). When the running count reaches zero and every
 * item is complete, the success marker is written into the update folder and WM_ALLSUCCESS is
 * posted to ParentHandler, so ParentHandler must be set before the last download finishes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System;
using System.Drawing;
using ZenbeNia.UpdateModule.Ent;
using ZenbeNia.UpdateModule.Logic;
using Message = Microsoft.WindowsCE.Forms.Message;

namespace ZenbeNia.UpdateModule.Component
{
    public class DownManager : Panel
    {
        /// <summary>
        /// 消息管理器
        /// </summary>
        private WMDown _msgDown;

        /// <summary>
        /// 当前正在下载数
        /// </summary>
        private int _downItemCount;

        /// <summary>
        /// 下载项列表
        /// </summary>
        private List<DownloadItem> _listItem = new List<DownloadItem>();

        /// <summary>
        /// 最大下载数
        /// </summary>
        private int _downcount = 1;

        /// <summary>
        /// 窗体句柄
        /// </summary>
        private IntPtr parentHandler;

        /// <summary>
        /// 下载完成后是否删除
        /// </summary>
        private bool _completeremove;


        public DownManager()
        {
            this.BackColor = SystemColors.ControlLight;
            this.AutoScroll = true;
            // Created here so its handle exists before any Add call copies it into an item.
            _msgDown = new WMDown(this);
        }

        /// <summary>
        /// 窗体句柄
        /// </summary>
        public IntPtr ParentHandler
        {
            get
            {
                return parentHandler;
            }
            set
            {
                parentHandler = value;
            }
        }

        /// <summary>
        /// 下载项目列表
        /// </summary>
        public List<DownloadItem> DownListItem
        {
            get
            {
                return _listItem;
            }
        }

        /// <summary>
        /// 最大同时下载数
        /// </summary>
        [DefaultValue(1)]
        public int DownCount
        {
            get
            {
                return _downcount;
            }
            set
            {
                _downcount = value;
            }
        }

        /// <summary>
        /// 是否下载完移除
        /// </summary>
        public bool CompleteRemove
        {
            get
            {
                return _completeremove;
            }
            set
            {
                _completeremove = value;
            }
        }

        /// <summary>
        /// 处理单个下载完成
        /// </summary>
        internal void DownloadSingleComplete()
        {
            // Only WM_SUCCESS leads here, because WMDown ignores WM_DOWNERROR. A failed item's
            // slot therefore stays counted until DownStart(true) resets the count.
            _downItemCount--;

            // Both conditions are needed: a zero count can also mean the remaining items failed,
            // and then IsCompleted is false and the else branch looks for pending items instead.
            if (_downItemCount <= 0 && IsCompleted())
            {
                // Apply checks for this marker before installing anything, and CheckUpdate refuses
                // to run while it exists.
                File.Create(string.Format(@"{0}\{1}", DownLogic.Instance.LocalUpdatePath, DownLogic.SuccessFile)).Close(); //写升级成功标记位

                // Clamps the count back to zero in case it went negative.
                _downItemCount = 0;
                // Goes to the handle stored in ParentHandler, not to the internal WMDown window,
                // which has no case for this message.
                Message m = Message.Create(parentHandler, WMDown.WM_ALLSUCCESS, IntPtr.Zero, IntPtr.Zero);
                MessageWindow.PostMessage(ref m);

            }
            else
            {
                // Fills the freed slot. Example with DownCount 2 and five items: the first
                // DownStart starts items 1 and 2; when item 1 succeeds, the count goes from 2 to 1
                // and this call starts item 3.
                DownStart(false);
            }
        }

        /// <summary>
        /// 开始下载
        /// </summary>
        /// <param name="redown">是否重新下载</param>
        public void DownStart(bool redown)
        {
            if (redown)
            {
                if (Directory.Exists(DownLogic.Instance.LocalUpdatePath))
                {
                    //删除已下载更新文件, 保留下载记录 (应用更新时读取版本号)
                    foreach (string file in Directory.GetFiles(DownLogic.Instance.LocalUpdatePath))
                    {
                        // Only top-level files are removed; any subdirectories stay.
                        if (Path.GetFileName(file) != DownLogic.TempFile)
                        {
                            File.Delete(file);
                        }
                    }
                }

                //全部重新下载, 失败项不再占用下载数
                _downItemCount = 0;
                foreach (DownloadItem item in _listItem)
                {
                    // Clearing all three flags and the position makes every item eligible again in
                    // the loop below.
                    item.Item.Complete = false;
                    item.Item.Error = false;
                    item.Item.Start = false;
                    item.Item.Position = 0;
                    item.RePaint(true);
                }
            }

            foreach (DownloadItem item in _listItem)
            {
                // The slot check comes first so that at most DownCount items run; with DownCount 0
                // or less, nothing starts.
                if (_downItemCount >= DownCount)
                {
                    break;
                }

                // With redown every item passes, but the slot check still limits how many start
                // now; the rest have all flags cleared and are picked up by later DownStart(false)
                // calls.
                if (!(item.Item.Complete || item.Item.Start || item.Item.Error) || redown)
                {
                    // GetCurrentItem looks for the focused item, so focusing here ties it to the
                    // item just started.
                    item.Focus();
                    item.Download();
                    _downItemCount++;
                    // Marks the item so later passes skip it while it runs.
                    item.Item.Start = true;
                }
            }
        }

        /// <summary>
        /// 判断存在指定下载项
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(DownloadItem item)
        {
            return _listItem.Contains(item);
        }

        /// <summary>
        /// 增加下载项
        /// </summary>
        /// <param name="item">下载项目</param>
        public void Add(DownloadItem item)
        {
            // Gives the item the message window's handle; WMDown turns WM_SUCCESS sent there into
            // DownloadSingleComplete calls.
            item.ParentHandler = _msgDown.Hwnd;
            _listItem.Add(item);
            this.Controls.Add(item);
            item.Size = new Size(this.Width - 20, item.Height);
            // Items stack from top to bottom by their index in Controls. For example, with a
            // height of 40 the third item sits at y = 40 * 2 + 1 = 81.
            item.Location = new Point(1, item.Height * (this.Controls.Count - 1) + 1);
        }

        /// <summary>
        /// 删除下载项目
        /// </summary>
        /// <param name="item"></param>
        public void Remove(DownloadItem item)
        {
            _listItem.Remove(item);
            // The remaining items keep their positions; nothing here lays them out again.
            this.Controls.Remove(item);
        }

        /// <summary>
        /// 移除所有项
        /// </summary>
        public void RemoveAll()
        {
            _listItem.Clear();
            this.Controls.Clear();
        }

        /// <summary>
        /// 移除已下载完成的项目
        /// </summary>
        /// <param name="complete"></param>
        public void RemoveAll(bool complete)
        {
            int count = this.Controls.Count;
            // Walks backward so that removing a control doesn't shift the indices still to be
            // visited.
            for (int i = count - 1; i >= 0; i--)
            {
                DownloadItem item = this.Controls[i] as DownloadItem;
                // Removes the items whose Complete flag equals the argument, so false removes the
                // unfinished ones.
                if (item.Item.Complete == complete)
                {
                    _listItem.Remove(item);
                    this.Controls.Remove(item);
                }
            }
        }

        /// <summary>
        /// 获取当前下载项
        /// </summary>
        /// <returns></returns>
        public DownloadItem GetCurrentItem()
        {
            // Returns null when no item has focus.
            foreach (DownloadItem item in _listItem)
            {
                if (item.Focused)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// 通过文件名获取下载项
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public DownloadItem GetItemByName(string fileName)
        {
            foreach (DownloadItem item in _listItem)
            {
                // Case-insensitive match; the first matching item wins.
                if (item.Item.Name.ToLower() == fileName.ToLower())
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// 判断所有文件是否下载完
        /// </summary>
        /// <returns></returns>
        public bool IsCompleted()
        {
            // An empty list counts as completed.
            foreach (DownloadItem item in _listItem)
            {
                if (!item.Item.Complete)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// 判断是否下载成功或失败
        /// </summary>
        /// <returns></returns>
        public bool IsStoped()
        {
            foreach (DownloadItem item in _listItem)
            {
                // True only when each item has either finished or failed; an empty list also
                // yields true.
                if (!item.Item.Complete && !item.Item.Error)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
