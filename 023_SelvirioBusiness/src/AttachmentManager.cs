/*
 * Moves attachments in and out of the Mongo "Attachment" collection, using an in-memory cache
 * keyed by file code. Uploads start with CreateFile, which registers the code. SaveFile then
 * collects indexed packages, assembles them once the count matches, stores the document and drops
 * the cache entry. Downloads load a document into the cache on a miss and serve it in 512 KiB
 * chunks, dropping the entry after the last chunk. A background thread evicts entries idle for
 * over 10 minutes and runs until Dispose clears isRunning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Authentication;
using Microsoft.Practices.Unity;
using Selvirio.Data;
using System.Data;
using System.IO;
using log4net;
using System.Threading;

namespace Selvirio.Business
{
    /// <summary>
    /// 附件管理类
    /// </summary>
    public class AttachmentManager : IAttachmentManager, IDisposable
    {
        readonly ILog logger = LogManager.GetLogger(typeof(AttachmentManager));

        /// <summary>
        /// 缓存正在上传or下载的附件 避免频繁的通讯与读库
        /// </summary>
        readonly IgnoreCaseHashtable fileCache = new IgnoreCaseHashtable();

        /// <summary>
        /// Read by the watch thread on every step and cleared only by Dispose.
        /// </summary>
        bool isRunning;

        public AttachmentManager()
        {
            this.isRunning = true;
            this.logger.DebugFormat("AttachmentManager Start.");
            // A background thread, so it does not keep the process alive.
            new Thread(this.FileCacheWatch) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 调用者的认证信息
        /// </summary>
        protected Passport CallerPassport
        {
            get
            {
                //thread开启前 添加到当前线程的ContextInfo
                Guid sessionId = (Guid)ServicePortal.GetCurrentThreadRequest().ContextInfo["SessionId"];

                return Global.Instance.Container.Resolve<ISessionManager>("ServerObj").GetPassport(sessionId);
            }
        }

        /// <summary>
        /// 上传附件时请求，用与创建上传附件的UID作为标记
        /// </summary>
        /// <returns>UID</returns>
        public string CreateFile(string domainNumber, string fileName, long fileSize)
        {
            // A GUID in "N" format: 32 hex digits with no hyphens.
            string fileCode = Guid.NewGuid().ToString("N");
            Passport callerPassport = this.CallerPassport;

            // __TEMPDATA__ holds packages by index, __ACTIVETIME__ drives eviction and
            // __StoreDomain__ names the target domain. All three are removed before the document
            // is saved.
            lock (this.fileCache)
            this.fileCache.Add(fileCode, new IgnoreCaseHashtable
            {
                {"__ROWID__",Guid.NewGuid()},
                {"FFileCode",fileCode},
                {"FFileName",fileName},
                {"FFileSize",fileSize},
                {"FCreateTime",DateTime.Now},
                {"FCreator",callerPassport.Properties.GetString("LoginMail")},
                {"FCreateDomainNumber",callerPassport.Properties.GetString("DomainNumber")},
                {"FCreateDomainName",callerPassport.Properties.GetString("DomainName")}, 
                {"__TEMPDATA__",new Dictionary<int, byte[]>()},
                {"__ACTIVETIME__",DateTime.Now},
                {"__StoreDomain__",domainNumber}
            });

            return fileCode;
        }

        /// <summary>
        /// 上传附件分包
        /// </summary>
        public void SaveFile(string fileCode, int packageCount, int packageIndex, byte[] packageData)
        {
            // An unknown code, or one already evicted after 10 idle minutes, is rejected.
            if (!fileCache.ContainsKey(fileCode))
            {
                throw new SelvirioException("FileCode timeout or error.");
            }

            IgnoreCaseHashtable masterInfo = (IgnoreCaseHashtable)fileCache[fileCode];

            masterInfo["__ACTIVETIME__"] = DateTime.Now;

            Dictionary<int, byte[]> tempData = (Dictionary<int, byte[]>)masterInfo["__TEMPDATA__"];

            // Resending an index replaces the earlier package instead of adding a new one.
            if (tempData.ContainsKey(packageIndex))
            {
                tempData[packageIndex] = packageData;
            }
            else
            {
                tempData.Add(packageIndex, packageData);
            }

            // Completion is judged by the number of distinct indices, not their range. For
            // example, a packageCount of 3 with indices 0, 1 and 5 also assembles.
            if (tempData.Count != packageCount)
            {
                return;
            }

            // The stream wraps a fixed buffer of FFileSize bytes and cannot grow. Packages are
            // written in ascending index order, and ToArray returns the full buffer length.
            using (MemoryStream memStream = new MemoryStream(new byte[masterInfo.GetValue<int>("FFileSize")]))
            {
                foreach (var packageItem in tempData.OrderBy(p => p.Key))
                {
                    memStream.Write(packageItem.Value, 0, packageItem.Value.Length);
                }

                memStream.Flush();

                masterInfo.Add("FFileData", memStream.ToArray());
            }

            string domainNumber = masterInfo.GetString("__StoreDomain__");
            // Only the file fields, __ROWID__ and FFileData remain in the saved document.
            masterInfo.Remove("__TEMPDATA__");
            masterInfo.Remove("__ACTIVETIME__");
            masterInfo.Remove("__StoreDomain__");

            var mongoAccess = Global.Instance.Container.Resolve<MongoAccessBase>();

            //存储数据库
            mongoAccess.SaveDocument(domainNumber, "Attachment", masterInfo);

            // If SaveDocument throws, this is skipped, and the entry stays until the watcher
            // evicts it.
            lock (fileCache) { fileCache.Remove(fileCode); }
        }

        /// <summary>
        /// Returns the chunk at packageIndex, 512 KiB per chunk, loading the attachment into the
        /// cache on the first request.
        /// </summary>
        public byte[] DownloadFile(string domainNumber, string fileCode, int packageIndex)
        {
            if (!fileCache.ContainsKey(fileCode))
            {
                var mongoAccess = Global.Instance.Container.Resolve<MongoAccessBase>();
                DataTable table = new DataTable("Attachment");
                table.Columns.Add("_id", typeof(string));
                table.Columns.Add("FFileCode", typeof(string));
                table.Columns.Add("FFileSize", typeof(long));
                table.Columns.Add("FFileData", typeof(byte[]));
                // Fetches at most one document with this code, shaped to these four columns.
                table = mongoAccess.GetTableBySchema(domainNumber, "Attachment", table, new IgnoreCaseHashtable { { "FFileCode", fileCode } }, 1);

                // Anything other than exactly one match is reported as a missing file.
                if (table == null || table.Rows.Count != 1)
                {
                    throw new FileNotFoundException();
                }

                var ht = Global.ConvertRecord(table.Rows[0]);

                // Gives the loaded entry an activity time, so the watcher can evict an abandoned
                // download.
                ht.Add("__ACTIVETIME__", DateTime.Now);

                lock (fileCache) { fileCache.Add(fileCode, ht); }
            }

            IgnoreCaseHashtable masterInfo = (IgnoreCaseHashtable)fileCache[fileCode];
            masterInfo["__ACTIVETIME__"] = DateTime.Now;

            using (MemoryStream memStream = new MemoryStream(masterInfo.GetValue<byte[]>("FFileData")))
            {
                bool isLast = false;
                // offset is the end of the requested chunk. For a 1,200,000-byte file at index 2,
                // offset is 1,572,864, which is at least the size. buffSize then becomes 524,288 −
                // 372,864 = 151,424, and reading from 1,048,576 stops exactly at byte 1,200,000.
                long offset = packageIndex + 1;
                offset = offset * 512 * 1024;
                long buffSize = 512 * 1024;
                long fileSize = masterInfo.GetValue<long>("FFileSize");

                if (offset >= fileSize)
                {
                    //修改缓冲区大小
                    buffSize = 512 * 1024 - (offset - fileSize);

                    isLast = true;
                }

                byte[] buff = new byte[buffSize];
                // The start position is packageIndex × 512 KiB, converted to int.
                memStream.Position = (int)Convert.ChangeType(packageIndex * 512 * 1024L, typeof(int));
                int readCount = memStream.Read(buff, 0, (int)Convert.ChangeType(buffSize, typeof(int)));

                //移除已经下载完毕的data
                if (isLast)
                {
                    lock (fileCache) { fileCache.Remove(fileCode); }
                }

                // The buffer is returned at full buffSize length.
                return buff;
            }
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        public void DeleteFile(string domainNumber, string fileCode)
        {
            // Deletes the document with this code from the database and leaves the cache
            // untouched. No match returns silently.
            var mongoAccess = Global.Instance.Container.Resolve<MongoAccessBase>();
            DataTable table = new DataTable("Attachment");
            table.Columns.Add("_id", typeof(string));
            table.Columns.Add("FFileCode", typeof(string));
            table = mongoAccess.GetTableBySchema(domainNumber, "Attachment", table, new IgnoreCaseHashtable { { "FFileCode", fileCode } }, 1);

            if (table == null || table.Rows.Count != 1)
            {
                return;
            }

            table.Rows[0].Delete();

            // Saving the table applies the row deletion marked above.
            mongoAccess.SaveTable(domainNumber, "Attachment", table);

            this.logger.DebugFormat("Call DeleteFile.");
        }

        public void Dispose()
        {
            // The watcher notices within about half a second, because it checks the flag between
            // short sleeps.
            this.isRunning = false;
            this.logger.DebugFormat("AttachmentManager End.");
        }

        /// <summary>
        /// 释放超时的文档缓冲
        /// </summary>
        private void FileCacheWatch()
        {
            this.logger.DebugFormat("FileCacheWatch Start.");
            while (isRunning)
            {
                List<string> delList = new List<string>();

                // Keys are first collected under the lock and removed afterwards, since removing
                // entries while enumerating the table would break the enumeration.
                lock (fileCache)
                foreach (var fileItem in fileCache)
                {
                    if (!this.isRunning)
                    {
                        break;
                    }

                    IgnoreCaseHashtable fileInfo = (IgnoreCaseHashtable)fileItem.Value;

                    // Evicts entries whose last upload or download activity is more than 10
                    // minutes old.
                    if (DateTime.Now.AddMinutes(-10) > fileInfo.GetValue<DateTime>("__ACTIVETIME__"))
                    {
                        delList.Add(fileItem.Key);
                    }
                }

                foreach (string key in delList)
                {
                    if (!this.isRunning)
                    {
                        break;
                    }

                    lock (fileCache) { fileCache.Remove(key); }
                }

                // Ten 500 ms sleeps give about 5 seconds between scans, while the flag is checked
                // on each step.
                for (int i = 0; i < 10 && this.isRunning; i++)
                {
                    Thread.Sleep(500);
                }
            }

            this.logger.DebugFormat("FileCacheWatch End.");
        }
    }
}
