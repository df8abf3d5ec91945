/*
 * Keeps the in-memory table of logged-in passports and enforces the license when entries are
 * added. Login loads the license lazily from License.licx in Global.CurrentDirectory, or falls
 * back to a built-in default of one connection and 1000 records. It then runs one check per
 * license group, calls the abstract CreatePassport and stores the result. IsOnline, UpdateLinkTime
 * and FindPassport search that table by session id, while Logout removes an entry by passport id.
 * LockDispose is taken first around most operations so they stop once Dispose runs; LockPassports
 * is nested inside it around the dictionary, and both are exposed to subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections;
using System.Security;
using System.IO;

using System.Runtime.InteropServices;

using Furious.Common;
using Furious.Authorize;

namespace Furious.Authentication
{
    public abstract class SessionManagerBase : ISessionManager, IDisposable
    {
        /// <summary>
        /// Serializes Login, RemovePassport, IsOnline, UpdateLinkTime, GetAllSessions and Dispose,
        /// so none of them runs while IsDisposing is being set.
        /// </summary>
        private readonly object lockDispose = new object();

        private readonly object lockPassports = new object();
        /// <summary>
        /// Keyed by Passport.PassportId; lookups by session id scan all values. Adding a passport
        /// whose id is already a key makes Dictionary.Add throw.
        /// </summary>
        private readonly Dictionary<Guid, Passport> passports = new Dictionary<Guid, Passport>();

        private int historyBarcodeCount;
        private log4net.ILog logger;
        /// <summary>
        /// Null means "load on next read"; ResetLicenseInfo sets it back to null after installing a
        /// new file.
        /// </summary>
        private Furious.Authorize.License licenseInfo;
        /// <summary>
        /// Highest passport count seen so far, used only to log each new peak.
        /// </summary>
        private int maxConnections;

        /// <summary>
        /// Called by Login only after every license check has passed, while LockDispose is held; it
        /// must return a non-null Passport because its PassportId is read straight away.
        /// </summary>
        protected abstract Passport CreatePassport(AuthenticationInfo authenticationInfo);
        public abstract Dictionary<Guid, Passport> GetAllPassport();

        /// <summary>
        /// Created on first use under a double-checked lock on this instance, named after the
        /// runtime subclass.
        /// </summary>
        public log4net.ILog Logger
        {
            get
            {
                if (this.logger == null)
                {
                    lock (this)
                    {
                        if (this.logger == null)
                        {
                            this.logger = log4net.LogManager.GetLogger(this.GetType());
                        }
                    }
                }
                return this.logger;
            }
        }

        /// <summary>
        /// Installs a new license from raw file bytes: write them to License-temp.licx, have
        /// MachineInfo.ReadLicense validate that copy, then replace License.licx with it. If
        /// validation throws, the temp file is left on disk and the existing License.licx is
        /// untouched. A null array throws at fs.Length after the old temp file has been deleted.
        /// </summary>
        public void ResetLicenseInfo(byte[] fs)
        {
            var tempLicensePath = Path.Combine(Global.CurrentDirectory, "License-temp.licx");
            var licensePath = Path.Combine(Global.CurrentDirectory, "License.licx");
            //删除已有的临时文件
            File.Delete(tempLicensePath);

            //把"licx"文件写入到系统目录
            using (FileStream fsWrite = new FileStream(tempLicensePath, FileMode.CreateNew, FileAccess.Write))
            {
                fsWrite.Write(fs, 0, fs.Length);
                fsWrite.Flush();
                fsWrite.Close();
            }

            //尝试读T临时的licx文件，如果验证失败，会抛出异常。
            MachineInfo.ReadLicense(tempLicensePath, Furious.Properties.Resources.PublicKey);

            //删除已有的licx文件
            if (File.Exists(licensePath))
            {
                // File.Copy without an overwrite flag throws when the target exists, so the old
                // file has to be removed first.
                File.Delete(licensePath);
            }

            //以新的licx覆盖老的文件
            File.Copy(tempLicensePath, licensePath);

            //删除已有的临时文件
            if (File.Exists(tempLicensePath))
            {
                File.Delete(tempLicensePath);
            }

            //提示文件中验证成功，重置当前授权变量为空，以便在使用时重新读取
            this.licenseInfo = null;
        }

        /// <summary>
        /// Lazily builds the license under a double-checked lock on this instance. A file that
        /// reads successfully is marked as neither trial nor unlicensed; any exception while
        /// reading it is logged and the default license below is used instead, so this getter never
        /// returns null.
        /// </summary>
        private Furious.Authorize.License LicenseInfo
        {
            get
            {
                if (this.licenseInfo == null)
                {
                    lock (this)
                    {
                        if (this.licenseInfo == null)
                        {
                            //读取授权文件
                            var licensePath = Path.Combine(Global.CurrentDirectory, "License.licx");
                            if (File.Exists(licensePath))
                            {
                                //try catch 主要预防，对已经存在文件的验证以及解密的操作
                                try
                                {
                                    this.licenseInfo = MachineInfo.ReadLicense(licensePath, Furious.Properties.Resources.PublicKey);
                                    this.licenseInfo.IsTrial = false;
                                    this.licenseInfo.NoLicense = false;
                                    // Returning here skips the fallback; on an exception control
                                    // falls through to build the default license.
                                    return this.licenseInfo;
                                }
                                catch (Exception ex)
                                {
                                    this.Logger.ErrorFormat("{0}\r\n{1}", "Invalid license File.", ex);
                                }
                            }

                            //没有授权文件的处理模式
                            this.licenseInfo = new Furious.Authorize.License();
                            // NoLicense is what makes Login reject "DevAuthInfo" logins when no
                            // valid file is present.
                            this.licenseInfo.NoLicense = true;
                            this.licenseInfo.ErpType = "wise / rise";
                            this.licenseInfo.LicenseFlags = LicenseType.MaxRecords | LicenseType.MaxConnections;

                            var groupMaxConntions = new LicenseGroup() { LicenseType = LicenseType.MaxConnections };
                            var groupMaxRecords = new LicenseGroup() { LicenseType = LicenseType.MaxRecords };

                            // The default allows one connection: with one passport stored, Login
                            // computes 1 + 1 > 1 and refuses the next login.
                            var itemConntion = new LicenseItem() { Name = "maxConnections", Value = "1" };
                            var itemRecord = new LicenseItem() { Name = "maxRecords", Value = "1000" };
                            groupMaxRecords.Items.Add(itemRecord);

                            groupMaxConntions.Items.Add(itemConntion);

                            // Only these two groups exist in the default, so the Device, LimitDate
                            // and TerminalDevice checks in Login are skipped.
                            this.licenseInfo.Groups.Add(LicenseType.MaxConnections, groupMaxConntions);
                            this.licenseInfo.Groups.Add(LicenseType.MaxRecords, groupMaxRecords);
                        }
                    }
                }
                return this.licenseInfo;
            }
        }


        protected object LockDispose
        {
            get
            {
                return this.lockDispose;
            }
        }

        /// <summary>
        /// Set once by Dispose and never cleared, so after disposal Login, IsOnline, GetAllSessions
        /// and the removal path return early.
        /// </summary>
        protected bool IsDisposing { get; private set; }

        protected object LockPassports
        {
            get
            {
                return this.lockPassports;
            }
        }

        protected Dictionary<Guid, Passport> Passports
        {
            get
            {
                return this.passports;
            }
        }

        /// <summary>
        /// Hook called once per license group after that group's check in Login passes; groups with
        /// no dedicated check reach it unconditionally.
        /// </summary>
        public virtual void OnValidLicense(Furious.Authorize.LicenseGroup group, AuthenticationInfo info)
        {
        }

        /// <summary>
        /// Builds a multi-line description of the current license, one block per known group type
        /// followed by the allowed modules and the ERP type. It reads Items[0] (and Items[1] for
        /// LimitDate) without length checks, so an empty item list throws
        /// ArgumentOutOfRangeException and a date not in "yyyy-MM-dd HH:mm:ss" form throws
        /// FormatException.
        /// </summary>
        protected string GetCurrentLicenseDescription()
        {
            string result = string.Empty;
            foreach (var item in this.LicenseInfo.Groups)
            {
                switch (item.Key)
                {
                    case LicenseType.MaxRecords:

                        int maxRecords = Convert.ToInt32(item.Value.Items[0].Value);
                        result += string.Format("可用授权打印行数：{0}{1}{1}", maxRecords, Environment.NewLine);
                        break;

                    case LicenseType.TerminalDevice:

                        var strItems = string.Empty;
                        foreach (var strItem in item.Value.Items)
                        {
                            strItems += string.Format("{0}{1}", strItem.Value, Environment.NewLine);
                        }
                        result += string.Format("授权的终端包括：{1}{0}{1}{1}", strItems, Environment.NewLine);
                        break;

                    case LicenseType.Device:

                        // Only this machine's own entry is shown; the other Device items stay out
                        // of the text.
                        var deviceId = Furious.Authorize.MachineInfo.GetSystemInfo();
                        var itemDev = item.Value.Items.Find(item0 => { return object.Equals(deviceId, item0.Value); });
                        if (itemDev != null)
                        {
                            result += string.Format("授权服务器ID:{0}{1}{1}", itemDev.Value, Environment.NewLine);
                        }
                        break;
                    case LicenseType.LimitDate:
                        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
                        DateTime start = DateTime.ParseExact(item.Value.Items[0].Value, "yyyy-MM-dd HH:mm:ss", culture);
                        DateTime end = DateTime.ParseExact(item.Value.Items[1].Value, "yyyy-MM-dd HH:mm:ss", culture);
                        result += string.Format("授权使用期限:{0} ~ {1}{2}{2}", start.ToString("yyyy-MM-dd"), end.ToString("yyyy-MM-dd"), Environment.NewLine);
                        break;
                    case LicenseType.MaxConnections:

                        int ConnectionCount = Convert.ToInt32(item.Value.Items[0].Value);

                        // The test is strictly greater than the limit, so with a limit of 2 and 2
                        // passports the description still builds; Login uses count + 1 and would
                        // refuse a third.
                        if ((this.passports.Count) > ConnectionCount)
                        {
                            throw new InvalidLicenseException("已经超出授权使用的站点连接数，请联系软件供应商!");
                        }

                        result += string.Format("可用授权站点数:{0}{1}{1}", ConnectionCount, Environment.NewLine);

                        break;
                    default:
                        break;
                }
            }
            // Uses the field directly; it is already loaded because the loop above read the
            // LicenseInfo property.
            if (licenseInfo.AllowModel.Count > 0)
            {
                result += string.Format("授权模块有：{0}", Environment.NewLine);
            }
            foreach (LicenseItem item in licenseInfo.AllowModel)
            {
                // Each known module code adds a line with its code and label; unknown codes are
                // skipped.
                switch (item.Value)
                {
                    case "LS00":
                        result += string.Format("{0}基础模块{1}", item.Value, Environment.NewLine);
                        break;
                    case "LS01":
                        result += string.Format("{0}仓存管理{1}", item.Value, Environment.NewLine);
                        break;
                    case "LS02":
                        result += string.Format("{0}销售管理{1}", item.Value,Environment.NewLine);
                        break;
                    case "LS03":
                        result += string.Format("{0}采购管理{1}", item.Value,Environment.NewLine);
                        break;
                    case "LS04":
                        result += string.Format("{0}生产管理{1}", item.Value,Environment.NewLine);
                        break;
                    case "LS05":
                        result += string.Format("{0}委外管理{1}", item.Value,Environment.NewLine);
                        break;
                    case "LS06":
                        result += string.Format("{0}增值服务{1}", item.Value,Environment.NewLine);
                        break;
                    case "LS07":
                        result += string.Format("{0}固定资产{1}", item.Value,Environment.NewLine);
                        break;
                    case "LS08":
                        result += string.Format("{0}质量控制{1}", item.Value,Environment.NewLine);
                        break;
                    default:
                        break;
                }
            }
            result += string.Format("当前授权版本为：{0} 版", licenseInfo.ErpType);
            return result;
        }

        /// <summary>
        /// Runs the license checks and, if they all pass, creates and stores a passport. It returns
        /// null instead of throwing when the manager is already disposing, and throws
        /// InvalidLicenseException or FuriousException when a check fails, in which case nothing is
        /// stored.
        /// </summary>
        public virtual Passport Login(AuthenticationInfo authenticationInfo)
        {
            // The unlocked test is a quick exit; it is repeated under LockDispose because Dispose
            // may set the flag between the two.
            if (this.IsDisposing)
            {
                return null;
            }

            lock (this.LockDispose)
            {
                if (this.IsDisposing)
                {
                    return null;
                }

                foreach (var item in this.LicenseInfo.Groups)
                {
                    switch (item.Key)
                    {
                        case LicenseType.Device:
                            // The server is accepted only if this machine's id appears exactly
                            // among the Device items.
                            var deviceId = Furious.Authorize.MachineInfo.GetSystemInfo();
                            var itemDev = item.Value.Items.Find(item0 => { return object.Equals(deviceId, item0.Value); });
                            if (itemDev == null)
                            {
                                throw new InvalidLicenseException("当前服务器设备尚未获得授权许可!");
                            }
                            this.OnValidLicense(item.Value, authenticationInfo);
                            break;

                        case LicenseType.LimitDate:
                            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
                            var liceStartDate = DateTime.ParseExact(item.Value.Items[0].Value, "yyyy-MM-dd HH:mm:ss", culture);
                            var liceEndDate = DateTime.ParseExact(item.Value.Items[1].Value, "yyyy-MM-dd HH:mm:ss", culture);
                            // Both bounds are inclusive: a login exactly at the end time still
                            // passes, one tick later fails.
                            if (DateTime.Now < liceStartDate || DateTime.Now > liceEndDate)
                            {
                                throw new InvalidLicenseException("已经超出授权使用日期，请联系软件供应商!");
                            }
                            this.OnValidLicense(item.Value, authenticationInfo);
                            break;

                        case LicenseType.MaxConnections:

                            int ConnectionCount = Convert.ToInt32(item.Value.Items[0].Value);
                            // Counts the login being attempted: with a limit of 3 and 3 passports
                            // stored, 4 > 3 throws. The count is read here without LockPassports.
                            if ((this.passports.Count + 1) > ConnectionCount)
                            {
                                throw new InvalidLicenseException("已经超出授权使用的站点连接数，请联系软件供应商!");
                            }
                            this.OnValidLicense(item.Value, authenticationInfo);
                            break;

                        case LicenseType.MaxRecords:
                            this.OnValidLicense(item.Value, authenticationInfo);
                            break;

                        default:
                            this.OnValidLicense(item.Value, authenticationInfo);
                            break;
                    }
                }

                //设计平台是否获取授权
                if (this.licenseInfo.ValidProgramTypes.Contains(ClientProgramType.RunTimeDesign) && (authenticationInfo.GetType().Name == "DevAuthInfo"))
                {
                    // A missing "deviceid" entry makes ToString throw on the null value.
                    var deviceId = authenticationInfo.Properties["deviceid"].ToString();

                    if (this.licenseInfo.Groups.ContainsKey(LicenseType.TerminalDevice))
                    {
                        List<LicenseItem> list = this.licenseInfo.Groups[LicenseType.TerminalDevice].Items;
                        // The device match here ignores case, so "ABC" and "abc" are treated as
                        // the same terminal.
                        Predicate<LicenseItem> match = (item) => { return string.Equals(item.Value, deviceId, StringComparison.CurrentCultureIgnoreCase); };
                        if (!list.Exists(match))
                        {
                            throw new FuriousException("设计平台未被授权使用，如果需要获得授权，请联系软件供应商！");
                        }
                    }
                    else
                    {
                        throw new FuriousException("设计平台未被授权使用，如果需要获得授权，请联系软件供应商！");
                    }
                }
                // Runs after the block above: even when RunTimeDesign is not a valid program type,
                // an unlicensed installation still rejects design-platform logins.
                if (this.licenseInfo.NoLicense && (authenticationInfo.GetType().Name == "DevAuthInfo"))
                {
                    throw new FuriousException("设计平台未被授权使用，如果需要获得授权，请联系软件供应商！");
                }
                Passport passport = this.CreatePassport(authenticationInfo);

                lock (this.LockPassports)
                {
                    // PassportId is generated on this first read, so a newly created Passport gets
                    // a fresh key.
                    this.Passports.Add(passport.PassportId, passport);
                    int i = this.passports.Count;
                    // Logs only when the count exceeds the previous peak, for example going from 3
                    // to 4 passports when the peak was 3.
                    if (i > this.maxConnections)
                    {
                        this.maxConnections = i;
                        this.Logger.InfoFormat("Current Session Count:{0}", this.maxConnections);
                    }
                }

                return passport;
            }
        }

        /// <summary>
        /// Virtual entry point; an unknown id or a disposing manager is silently ignored by
        /// RemovePassport.
        /// </summary>
        public virtual void Logout(Guid passportId)
        {
            this.RemovePassport(passportId);
        }

        protected void RemovePassport(Guid passportId)
        {
            if (this.IsDisposing)
                return;

            lock (this.LockDispose)
            {
                if (this.IsDisposing)
                    return;

                // An unknown id returns without taking LockPassports; the check is repeated inside
                // the lock before removing.
                if (!this.Passports.ContainsKey(passportId))
                    return;

                lock (this.LockPassports)
                {
                    if (this.Passports.ContainsKey(passportId))
                    {
                        this.passports.Remove(passportId);
                    }
                }
            }
        }


        #region Implementation of ISessionManager

        /// <summary>
        /// Linear scan of every passport for a matching session id; the first match has its
        /// last-access time refreshed, so each SessionInspect check also counts as activity.
        /// Returns false once disposing.
        /// </summary>
        public bool IsOnline(Guid sessionId)
        {
            if (this.IsDisposing)
            {
                return false;
            }

            lock (this.LockDispose)
            {
                if (this.IsDisposing)
                {
                    return false;
                }

                lock (this.LockPassports)
                {
                    foreach (KeyValuePair<Guid, Passport> item in this.Passports)
                    {
                        if (item.Value.Session.SessionId.Equals(sessionId))
                        {
                            item.Value.Session.UpdateLastTime();
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same scan as IsOnline, but it keeps going and refreshes every passport whose session
        /// matches, and reports nothing.
        /// </summary>
        public void UpdateLinkTime(Guid sessionId)
        {
            if (this.IsDisposing)
            {
                return;
            }

            lock (this.LockDispose)
            {
                if (this.IsDisposing)
                {
                    return;
                }

                lock (this.LockPassports)
                {
                    foreach (KeyValuePair<Guid, Passport> item in this.Passports)
                    {
                        if (item.Value.Session.SessionId.Equals(sessionId))
                        {
                            item.Value.Session.UpdateLastTime();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes only LockPassports and does not check IsDisposing, so it still searches the table
        /// after Dispose; the first match in dictionary order is returned, null if none.
        /// </summary>
        public Passport FindPassport(Guid sessionId)
        {
            lock (this.LockPassports)
            {
                foreach (KeyValuePair<Guid, Passport> item in this.Passports)
                {
                    if (object.Equals(item.Value.Session.SessionId, sessionId))
                    {
                        return item.Value;
                    }
                }
            }

            return null;
        }

        public Furious.Authorize.License GetLicenseInfo()
        {
            // Returns a Clone rather than the cached instance, loading the license first if
            // needed.
            return this.LicenseInfo.Clone();
        }

        /// <summary>
        /// Returns a new list holding the session of every stored passport, not only those tied to
        /// passportId; null once disposing.
        /// </summary>
        public IList<Session> GetAllSessions(Guid passportId)
        {
            if (this.IsDisposing)
            {
                return null;
            }

            lock (this.LockDispose)
            {
                if (this.IsDisposing)
                {
                    return null;
                }

                lock (this.LockPassports)
                {
                    IList<Session> lst = new List<Session>();
                    foreach (var item in this.Passports)
                    {
                        lst.Add(item.Value.Session);
                    }

                    return lst;
                }
            }
        }

        /// <summary>
        /// Subclass hook run exactly once, inside LockDispose, right after IsDisposing becomes
        /// true.
        /// </summary>
        protected virtual void OnDisposing()
        {
        }

        /// <summary>
        /// Double-checked so that concurrent or repeated calls run OnDisposing only once; the
        /// passport table is not cleared here.
        /// </summary>
        public void Dispose()
        {
            if (!this.IsDisposing)
            {
                lock (this.LockDispose)
                {
                    if (!this.IsDisposing)
                    {
                        this.IsDisposing = true;
                        this.OnDisposing();
                    }
                }
            }
        }

        #endregion
    }
}
