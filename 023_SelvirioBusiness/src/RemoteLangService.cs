/*
 * Serves language data on the server side. The caller's domain is found through the session ID in
 * the current thread's request. With no domain, calls go to the template service. With a domain,
 * items are read from the LanguageItemDoc table and supported languages from SuportLanuageDoc,
 * which is seeded with a default zh-CN row when empty. An item missing from the domain is taken
 * from the template and saved back into the domain table, so later lookups find it there.
 */
using System.Data;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public class RemoteLangService : ILangService
    {
        /// <summary>
        /// Static, so it is shared by all instances. It is filled on the first domainless call and
        /// never refreshed afterward.
        /// </summary>
        static IgnoreCaseHashtable emptyDomainLanguage = null;

        protected ILangService TemplateService
        {
            get { return Global.Instance.Container.Resolve<ILangService>("TemplateLangService"); }
        }

        /// <summary>
        /// Null when the thread has no request or the request context carries no SessionId.
        /// Otherwise the stored value is cast to Guid and handed to the session manager.
        /// </summary>
        protected Authentication.Passport CallerPassport
        {
            get
            {
                var request = Communication.ServicePortal.GetCurrentThreadRequest();
                if (request == null || !request.ContextInfo.ContainsKey("SessionId"))
                {
                    return null;
                }

                var sessionId = (System.Guid)request.ContextInfo["SessionId"];
                var sessionMgr = Global.Instance.Container
                                        .Resolve<Authentication.ISessionManager>("ServerObj");
                return sessionMgr.GetPassport(sessionId);
            }
        }

        public IgnoreCaseHashtable GetSuportLanguages()
        {
            var callerPassport = this.CallerPassport;
            // Because of ?., a null passport and a missing or empty DomainNumber are both treated
            // as "no domain".
            if (string.IsNullOrEmpty(callerPassport?.Properties.GetString("DomainNumber")))
            {
                if (emptyDomainLanguage == null) emptyDomainLanguage = TemplateService.GetSuportLanguages();
                return emptyDomainLanguage;
            }

            var dbAccess = Global.Instance.Container.Resolve<Data.IMongoAccess>("ServerObj");
            // An empty query with a limit of 256 reads up to 256 supported-language rows.
            var dt = dbAccess.GetTableBySchema("SuportLanuageDoc", DataModel.LanguageDoc.GetSuportListDocSchema(), new IgnoreCaseHashtable(), 256);

            // Seeding saves a zh-CN row marked FDefault, so the next call finds a non-empty table.
            if (dt == null || dt.Rows.Count == 0)
            {
                dt = DataModel.LanguageDoc.GetSuportListDocSchema();
                var newRow = dt.NewRow();

                newRow["__ROWID__"] = System.Guid.NewGuid();
                newRow["FKey"] = "zh-CN";
                newRow["FCaption"] = "简体中文";
                newRow["FDefault"] = true;

                dt.Rows.Add(newRow);
                newRow.EndEdit();

                dbAccess.SaveTable("SuportLanuageDoc", dt);
            }

            var result = new IgnoreCaseHashtable();
            foreach (DataRow row in dt.Rows)
            {
                // Maps each FKey (language code) to its FCaption (display name).
                result[row.GetValue<string>("FKey")] = row.GetValue<string>("FCaption");
            }

            return result;
        }

        /// <summary>
        /// The schema is built for the single langCode column. The first row matching FKey is
        /// returned as stored, with no fallback to the template.
        /// </summary>
        public string GetStringByLang(string langCode, string key, bool throwError)
        {
            var callerPassport = this.CallerPassport;
            if (string.IsNullOrEmpty(callerPassport?.Properties.GetString("DomainNumber")))
            {
                return TemplateService.GetStringByLang(langCode, key, throwError);
            }

            var dbAccess = Global.Instance.Container.Resolve<Data.IMongoAccess>("ServerObj");
            var tableName = "LanguageItemDoc";
            var dt = DataModel.LanguageDoc.GetLanguageItemsSchema(langCode);

            var query = new IgnoreCaseHashtable() { { "FKey", key } };

            var oldDt = dbAccess.GetTableBySchema(tableName, dt, query, 1);

            if (oldDt != null && oldDt.Rows.Count > 0)
            {
                return oldDt.Rows[0].GetValue<string>(langCode);
            }

            // 到模板文件中查找
            var result = TemplateService.GetStringByLang(langCode, key, throwError);

            // 写入Item
            WriteStringByLang(langCode, key, result);

            // When the template lacks the key and throwError is false, the result is the key
            // itself, and that value has already been written into the domain table.
            return result;
        }

        /// <summary>
        /// Uses the domain's default language, the row with FDefault true, and falls back to zh-CN
        /// when no such row exists. Errors are never thrown in either case.
        /// </summary>
        public string GetStringByLang(string key)
        {
            var callerPassport = this.CallerPassport;
            if (string.IsNullOrEmpty(callerPassport?.Properties.GetString("DomainNumber")))
            {
                return TemplateService.GetStringByLang(key);
            }

            var dbAccess = Global.Instance.Container.Resolve<Data.IMongoAccess>("ServerObj");
            var tableName = "SuportLanuageDoc";
            var dt = DataModel.LanguageDoc.GetSuportListDocSchema();

            var query = new IgnoreCaseHashtable() { { "FDefault", true } };

            var oldDt = dbAccess.GetTableBySchema(tableName, dt, query, 1);

            if (oldDt == null || oldDt.Rows.Count == 0)
            {
                return GetStringByLang("zh-CN", key, false);
            }

            var langCode = oldDt.Rows[0].GetValue<string>("FKey");
            return GetStringByLang(langCode, key, false);
        }

        /// <summary>
        /// Bypasses the session entirely: domainNumber is used directly as the database name
        /// through the unnamed MongoAccessBase registration. A missing item throws only when
        /// throwError is set; otherwise the key is returned.
        /// </summary>
        public string GetStringByLang(string domainNumber, string langCode, string key, bool throwError)
        {
            var dbAccess = Global.Instance.Container.Resolve<Data.MongoAccessBase>();
            var dbName = domainNumber;
            var tableName = "LanguageItemDoc";
            var dt = DataModel.LanguageDoc.GetLanguageItemsSchema(langCode);

            var query = new IgnoreCaseHashtable() { { "FKey", key } };

            var oldDt = dbAccess.GetTableBySchema(dbName, tableName, dt, query, 1);

            if (oldDt != null && oldDt.Rows.Count > 0)
            {
                return oldDt.Rows[0].GetValue<string>(langCode);
            }

            if (throwError)
            {
                throw new SelvirioException("在" + domainNumber + "中找不到" + key + "（" + langCode + "）的语言资源");
            }

            return key;
        }

        public void WriteStringByLang(string langCode, string key, string langString)
        {
            var callerPassport = this.CallerPassport;
            if (string.IsNullOrEmpty(callerPassport?.Properties.GetString("DomainNumber")))
            {
                // Writes are refused outright when the caller has no domain.
                throw new SelvirioException("请先登录系统，写入被拒绝。");
            }

            var dbAccess = Global.Instance.Container.Resolve<Data.IMongoAccess>("ServerObj");

            // 先判断支持语言里, 有没有语言需要维护
            var supportLangDt = dbAccess.GetTableBySchema("SuportLanuageDoc", DataModel.LanguageDoc.GetSuportListDocSchema(), new IgnoreCaseHashtable(), 256);

            if (supportLangDt == null || supportLangDt.Rows.Count == 0)
            {
                supportLangDt = DataModel.LanguageDoc.GetSuportListDocSchema();
                var newRow = supportLangDt.NewRow();

                newRow["__ROWID__"] = System.Guid.NewGuid();
                newRow["FKey"] = "zh-CN";
                newRow["FCaption"] = "简体中文";
                newRow["FDefault"] = true;

                supportLangDt.Rows.Add(newRow);
                newRow.EndEdit();

                dbAccess.SaveTable("SuportLanuageDoc", supportLangDt);
            }

            // 现在, 开始处理目标语言
            var tableName = "LanguageItemDoc";
            // The item schema is built from every supported language, so a saved row carries one
            // column per supported language.
            var dt = dbAccess.GetTableBySchema(tableName,
                DataModel.LanguageDoc.GetLanguageItemsSchema(supportLangDt),
                new IgnoreCaseHashtable() { { "FKey", key } }, 1);

            if (dt == null)
            {
                // A null result is replaced by an empty table with the same schema, so the insert
                // branch below applies.
                dt = DataModel.LanguageDoc.GetLanguageItemsSchema(supportLangDt);
            }

            // A new row receives a fresh __ROWID__, the key, and the text for langCode only.
            if (dt.Rows.Count == 0)
            {
                var newRow = dt.NewRow();

                newRow["__ROWID__"] = System.Guid.NewGuid();
                newRow["FKey"] = key;
                newRow[langCode] = langString;

                dt.Rows.Add(newRow);
                newRow.EndEdit();
            }
            else
            {
                // Only the langCode column of the existing row changes; other languages keep their
                // values.
                dt.Rows[0][langCode] = langString;
                dt.Rows[0].EndEdit();
            }

            dbAccess.SaveTable("LanguageItemDoc", dt);
        }
    }
}
