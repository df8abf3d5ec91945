/*
 * Reads the current passport's domain, lists its active apps from the app store and, for each app,
 * loads the app's appInfo.xml. It creates an object for every addExtend element in that file,
 * registers the object in the global container under the app key, and records the key in one of
 * three lists. Reload() rebuilds all three lists from every active app, and Reload(appKey)
 * rebuilds the entries of one app; both pass each app row through the private row-level Reload.
 * The list getters walk these lists under lockObj to resolve extensions by interface, while the
 * single-key getters go straight to the container.
 */
namespace LabelCloud.Business.AppPlugs
{
    using Selvirio.Business;
    using Selvirio.Common;

    using Microsoft.Practices.Unity;

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Callers share the static Instance; because the class declares no constructor, it has an
    /// implicit public one, and each extra instance gets its own separate lists.
    /// </summary>
    public class AppExpendLoader
    {
        public static AppExpendLoader Instance { get; } = new AppExpendLoader();

        /// <summary>
        /// Guards the three key lists; both public Reload overloads and all three list-returning
        /// getters hold it for their whole body, so none of them sees a list that is half rebuilt.
        /// </summary>
        protected readonly object lockObj      = new object();

        /// <summary>
        /// App keys that registered an ICooperationAppExpend, appended by the row-level Reload when
        /// an addExtend key is "cooperationApp".
        /// </summary>
        protected readonly IList<string> CooperactionApps = new List<string>();

        /// <summary>
        /// App keys registered for the "appClientHook" extension key.
        /// </summary>
        protected readonly IList<string> ClientHookApps   = new List<string>();

        /// <summary>
        /// App keys registered for the "antifakeApp" extension key.
        /// </summary>
        protected readonly IList<string> AntifakeApps     = new List<string>();

        /// <summary>
        /// Casts the global property "Passport"; the domain number used by both Reload overloads is
        /// read from this object, and the cast throws if another type is stored under that key.
        /// </summary>
        protected Selvirio.Authentication.Passport CurrPassport
        {
            get
            {
                return (Selvirio.Authentication.Passport)Global.Instance.Properties["Passport"];
            }
        }

        /// <summary>
        /// Resolved anew on every access under the registration name "ServerObj", the same name the
        /// reloads use for IAppStore.
        /// </summary>
        protected IAppServicePortal AppServicePortal
        {
            get
            {
                return Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            }
        }

        /// <summary>
        /// Full rebuild: clears all three lists, then processes every row the store returns for the
        /// current domain with FIsActive true, so an inactive app, or one with no usable addExtend
        /// entries, ends up in no list. This method only clears the lists; it unregisters nothing
        /// from the container.
        /// </summary>
        public void Reload()
        {            
            lock (this.lockObj)
            {
                this.CooperactionApps.Clear();
                this.ClientHookApps.Clear();
                this.AntifakeApps.Clear();

                var appStore     = Global.Instance.Container.Resolve<IAppStore>("ServerObj");
                var domainNumber = this.CurrPassport.Properties.GetString(Constant.Passport.DomainNumber);
                var filter       = new IgnoreCaseHashtable
                                       {
                                           { "FIsActive", true }
                                       };

                // The domain number is passed along with each row because the row-level Reload
                // needs it to fetch the app's files.
                var appList = appStore.GetAppList(domainNumber, filter);
                foreach (DataRow appRow in appList.Rows)
                {
                    this.Reload(domainNumber, appRow);                    
                }
            }
        }

        /// <summary>
        /// Rebuilds one app: drops appKey from each list, then processes only the rows matching
        /// FIsActive true and FAppKey equal to appKey, so a deactivated app simply leaves the
        /// lists. List.Remove deletes only the first occurrence of the key.
        /// </summary>
        public void Reload(string appKey)
        {
            lock (this.lockObj)
            {
                if (this.CooperactionApps.Contains(appKey))
                {
                    this.CooperactionApps.Remove(appKey);
                }

                if (this.ClientHookApps.Contains(appKey))
                {
                    this.ClientHookApps.Remove(appKey);
                }

                if (this.AntifakeApps.Contains(appKey))
                {
                    this.AntifakeApps.Remove(appKey);
                }

                var appStore     = Global.Instance.Container.Resolve<IAppStore>("ServerObj");
                var domainNumber = this.CurrPassport.Properties.GetString(Constant.Passport.DomainNumber);
                var filter       = new IgnoreCaseHashtable
                                       {
                                           { "FIsActive", true },
                                           { "FAppKey", appKey }
                                       };

                var appList = appStore.GetAppList(domainNumber, filter);
                foreach (DataRow appRow in appList.Rows)
                {
                    this.Reload(domainNumber, appRow);
                }
            }
        }

        /// <summary>
        /// Processes one app row. Example: a row with FAppKey "A1" whose appInfo.xml holds an
        /// addExtend element with key "cooperationApp" and a type name that resolves produces a new
        /// instance registered as ICooperationAppExpend under the name "A1", and "A1" is appended
        /// to CooperactionApps. Rows without an FAppKey are skipped, and one row can register
        /// several extensions, one for each addExtend element.
        /// </summary>
        private void Reload(string domainNumber, DataRow appRow)
        {
            var appKey = appRow.GetValue<string>("FAppKey");
            if (String.IsNullOrEmpty(appKey))
            {
                return;
            }

            // The instance key selects the app's files. A null byte array makes the MemoryStream
            // constructor throw, and malformed XML throws during Load; either exception leaves
            // this method and the caller's loop, so later rows stay unprocessed.
            var instanceKey = appRow.GetValue<string>("FInstanceKey");
            var fileData    = this.AppServicePortal.LoadFileData(domainNumber,
                                                              instanceKey,
                                                              "appInfo.xml");
            var appInfo = new XmlDocument();
            // A null XmlResolver stops the parser from fetching external resources the file refers
            // to, such as DTDs.
            appInfo.XmlResolver = null;
            appInfo.Load(new MemoryStream(fileData));
            // The path is evaluated from the document node, so the root element must be named
            // appInfo for anything to match; a null result ends this row.
            var extendNodes = appInfo.SelectNodes("appInfo/extends/addExtend");
            if (extendNodes == null)
            {
                return;
            }

            foreach (XmlElement extendElem in extendNodes)
            {
                // An element missing a non-empty key or typeFullname attribute is skipped without
                // any error.
                var extKey = extendElem.Attributes["key"]?.Value;
                if (string.IsNullOrEmpty(extKey))
                {
                    continue;
                }

                var typeFullName = extendElem.Attributes["typeFullname"]?.Value;
                if (string.IsNullOrEmpty(typeFullName))
                {
                    continue;
                }

                // An unresolved type name skips the element. Activator.CreateInstance needs a
                // public parameterless constructor and throws MissingMethodException otherwise,
                // which aborts the rest of the row.
                var objT = Global.GetAssemblyType(typeFullName);
                if (objT == null)
                {
                    continue;
                }

                var extObj = Activator.CreateInstance(objT);
                if (extObj == null)
                {
                    continue;
                }

                // The object is created before its key is checked, so an element whose key matches
                // none of the three cases still constructs an instance, which is then dropped
                // unregistered.
                switch (extKey)
                {
                    case "appClientHook":
                        Global.Instance.RegisterInstance(typeof(IAppClientHookExpend), appKey, extObj);
                        this.ClientHookApps.Add(appKey);
                        break;

                    case "cooperationApp":
                        Global.Instance.RegisterInstance(typeof(ICooperationAppExpend), appKey, extObj);
                        this.CooperactionApps.Add(appKey);
                        break;

                    case "antifakeApp":
                        Global.Instance.RegisterInstance(typeof(IAntifakeAppExpend), appKey, extObj);
                        this.AntifakeApps.Add(appKey);
                        break;
                }
            }
        }

        /// <summary>
        /// Goes straight to the container, without taking the lock or checking CooperactionApps,
        /// and returns null when nothing is registered for this interface under appKey.
        /// </summary>
        public ICooperationAppExpend GetCooperactionExpend(string appKey)
        {
            return this.Resolve<ICooperationAppExpend>(appKey);
        }

        /// <summary>
        /// Builds a new list under the lock, in the order keys were added, and leaves out keys that
        /// no longer resolve; the caller may keep or change the list without affecting the loader.
        /// </summary>
        public IList<ICooperationAppExpend> GetCooperactionExpends()
        {
            lock (this.lockObj)
            {
                var expends = new List<ICooperationAppExpend>();
                foreach (var appKey in this.CooperactionApps)
                {
                    var expend = this.Resolve<ICooperationAppExpend>(appKey);
                    if (expend != null)
                    {
                        expends.Add(expend);
                    }
                }

                return expends;
            }
        }

        public  IAppClientHookExpend GetClientHookExpend(string appKey)
        {
            return this.Resolve<IAppClientHookExpend>(appKey);
        }

        /// <summary>
        /// Same pattern as GetCooperactionExpends, applied to ClientHookApps.
        /// </summary>
        public IList<IAppClientHookExpend> GetClientHookExpends()
        {
            lock (this.lockObj)
            {
                var expends = new List<IAppClientHookExpend>();
                foreach (var appKey in this.ClientHookApps)
                {
                    var expend = this.Resolve<IAppClientHookExpend>(appKey);
                    if (expend != null)
                    {
                        expends.Add(expend);
                    }
                }

                return expends;
            }
        }

        public IAntifakeAppExpend GetAntifakeExpend(string appKey)
        {
            return this.Resolve<IAntifakeAppExpend>(appKey);
        }

        /// <summary>
        /// Same pattern, applied to AntifakeApps.
        /// </summary>
        public IList<IAntifakeAppExpend> GetAntifakeExpends()
        {
            lock (this.lockObj)
            {
                var expends = new List<IAntifakeAppExpend>();
                foreach (var appKey in this.AntifakeApps)
                {
                    var expend = this.Resolve<IAntifakeAppExpend>(appKey);
                    if (expend != null)
                    {
                        expends.Add(expend);
                    }
                }

                return expends;
            }
        }

        /// <summary>
        /// Checks IsRegistered first, so a missing registration gives null instead of a failed
        /// Resolve call.
        /// </summary>
        private T Resolve<T>(string appKey) where T : class
        {
            if (!Global.Instance.Container.IsRegistered<T>(appKey))
            {
                return default(T);
            }

            return Global.Instance.Container.Resolve<T>(appKey);
        }
    }
}
