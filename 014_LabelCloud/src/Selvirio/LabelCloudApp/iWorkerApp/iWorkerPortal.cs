/*
 * Wraps iWorker's HTTP API for one account. The first call needs an OAuth token pair, which is
 * fetched lazily and cached for the life of the instance; each query then sends a signed GET and
 * flattens the JSON response into IgnoreCaseHashtable rows. Every response carries Ret and Msg,
 * and a nonzero Ret throws SelvirioException with the server message. Dispose does nothing.
 */
using System;
using System.Collections.Generic;
using Com.iWorker.Helper;
using Com.iWorker.Model;

using Selvirio.Common;
using Selvirio.Business;
using Microsoft.Practices.Unity;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Selvirio.LabelCloudApp.iWorkerApp
{
    /// <summary>
    /// iWorker接口连接模块
    /// </summary>
    class iWorkerPortal : IDisposable
    {
        private readonly string userName;
        private readonly string password;
        private CheckAuthor author;

        /// <summary>
        /// The first access fetches and caches the token pair. If Ret is nonzero it throws and
        /// caches nothing, so the next access tries the login again.
        /// </summary>
        protected CheckAuthor Author
        {
            get
            {
                if (author != null)
                {
                    return author;
                }

                IWorkResponse<CheckAuthor> authorResult = JsonConvert.DeserializeObject<IWorkResponse<CheckAuthor>>(HttpService.GetAccessToken(userName, password));

                if (authorResult.Ret != 0)
                {
                    throw new SelvirioException("登录iWorker失败：" + authorResult.Msg);
                }

                author = authorResult.Data;

                return author;
            }
        }

        public iWorkerPortal(string userName, string password)
        {
            this.userName = userName;
            this.password = password;
        }

        public IList<IgnoreCaseHashtable> GetCompanyList()
        {
            // Each company object becomes a row with id and number as Int32, name as String and
            // is_vip as Boolean; tokens that are not objects are skipped.
            IWorkResponse<JArray> companysResult = JsonConvert.DeserializeObject<IWorkResponse<JArray>>(HttpService.GetRequest("http://api.iworker.cn/apiv4/company/list.json", Author.oauth_token, Author.oauth_token_secret));

            if (companysResult.Ret != 0)
            {
                throw new SelvirioException(companysResult.Msg);
            }

            List<IgnoreCaseHashtable> companys = new List<IgnoreCaseHashtable>();

            foreach (JToken token in companysResult.Data)
            {
                if (token is JObject jobj)
                {
                    companys.Add(new IgnoreCaseHashtable
                    {
                        { "id", jobj["id"].ToObject(typeof(Int32))},
                        { "number", jobj["number"].ToObject(typeof(Int32))},
                        { "name", jobj["name"].ToObject(typeof(String))},
                        { "is_vip", jobj["is_vip"].ToObject(typeof(Boolean))}
                    });
                }
            }

            return companys;
        }

        /// <summary>
        /// Returns a single request's worth of SKUs, capped by limitRecordCount through the "count"
        /// parameter, with search_content sent only for a non-blank keyword.
        /// </summary>
        public IList<IgnoreCaseHashtable> GetSkuList(int companyId, String keyword, int limitRecordCount)
        {
            Dictionary<String,String> getParams = new Dictionary<String, string>
            {
                {"company_id", companyId.ToString()},
                {"count", limitRecordCount.ToString()}
            };

            if (!String.IsNullOrWhiteSpace(keyword))
            {
                getParams.Add("search_content", keyword);
            }

            IWorkResponse<SkuList> skuListResult = JsonConvert.DeserializeObject<IWorkResponse<SkuList>>(HttpService.GetRequest("http://api.iworker.cn/apiv4/erp_product/get_sku_list.json", Author.oauth_token, Author.oauth_token_secret, getParams));

            if (skuListResult.Ret != 0)
            {
                throw new SelvirioException(skuListResult.Msg);
            }

            List<IgnoreCaseHashtable> skuList = new List<IgnoreCaseHashtable>();

            foreach (JToken sku in skuListResult.Data.Sku_List)
            {
                if (sku is JObject jobj)
                {
                    IgnoreCaseHashtable newsku = new IgnoreCaseHashtable();
                    // Every field of the SKU is copied, and each value is converted to a string
                    // whatever its JSON type.
                    foreach (var keys in jobj)
                    {
                        newsku[keys.Key] = keys.Value.ToObject(typeof(String));
                    }

                    skuList.Add(newsku);
                }
            }

            return skuList;
        }

        /// <summary>
        /// Pages through all matching SKUs at 2000 per page and collects each distinct property
        /// group and value pair. Example: property_name "Color,Size" with property1 "Red" and
        /// property2 "L" yields the keys "Color#Red" and "Size#L", in first-seen order.
        /// </summary>
        public IList<IgnoreCaseHashtable> GetExpropertyValueList(int companyId, string keyword)
        {
            IgnoreCaseHashtable exited = new IgnoreCaseHashtable();

            List<IgnoreCaseHashtable> ivsList = new List<IgnoreCaseHashtable>();

            int resultCount;
            int i = 0;

            Dictionary<String, String> getParams = new Dictionary<string, string>
            {
                {"company_id", companyId.ToString()},
                {"page", "0"},
                {"count", "2000"}
            };

            if (!String.IsNullOrWhiteSpace(keyword))
            {
                getParams.Add("search_content", keyword);
            }

            do
            {
                // Pages are numbered from 0, and the number is taken before i increments.
                getParams["page"] = (i++).ToString();

                IWorkResponse<SkuList> skuListResult = JsonConvert.DeserializeObject<IWorkResponse<SkuList>>(HttpService.GetRequest("http://api.iworker.cn/apiv4/erp_product/get_sku_list.json", Author.oauth_token, Author.oauth_token_secret, getParams));

                if (skuListResult.Ret != 0)
                {
                    throw new SelvirioException(skuListResult.Msg);
                }

                foreach (JToken sku in skuListResult.Data.Sku_List)
                {
                    if (sku is JObject jobj)
                    {
                        string[] attrGroupNames = jobj["property_name"].Value<string>().Split(new []{','}, StringSplitOptions.RemoveEmptyEntries);

                        if (attrGroupNames.Length == 0) continue; //无属性则不处理

                        for (int j = 0; j < attrGroupNames.Length; j++)
                        {
                            string attrValueKey = $"property{j+1}";
                            string attrValue = jobj[attrValueKey].Value<string>();

                            // A SKU with fewer values than group names skips the missing positions
                            // instead of adding an empty entry.
                            if(attrValue==null) continue;

                            string itemKey = attrGroupNames[j] + "#" + attrValue;
                            if (!exited.ContainsKey(itemKey))
                            {
                                string itemCaption = attrValue;
                                exited.Add(itemKey, itemCaption);
                                ivsList.Add(new IgnoreCaseHashtable
                                {
                                    {"itemKey", itemKey},
                                    {"itemGroup", attrGroupNames[j]},
                                    {"itemCaption", itemCaption}
                                });
                            }
                        }
                    }
                }

                // The loop stops only on a page with no SKUs, so it always makes one request past
                // the last page that has data.
                resultCount = skuListResult.Data.Sku_List.Count;
            } while (resultCount != 0);

            return ivsList; //属性集合
        }

        public IgnoreCaseHashtable GetUserDetail(int companyId)
        {
            // Calls verify_credentials for the given company and keeps six fields: id as int and
            // the rest as strings.
            IWorkResponse<JObject> userResult = JsonConvert.DeserializeObject<IWorkResponse<JObject>>(HttpService.GetRequest("http://api.iworker.cn/apiv4/account/verify_credentials.json", Author.oauth_token, Author.oauth_token_secret, new Dictionary<String, String>
            {
                {"company_id", companyId.ToString()}
            }));

            if (userResult.Ret != 0)
            {
                throw new SelvirioException(userResult.Msg);
            }

            IgnoreCaseHashtable userDetail = new IgnoreCaseHashtable
            {
                { "id" , userResult.Data["id"].Value<int>() },
                { "email" , userResult.Data["email"].Value<String>() },
                { "work_email" , userResult.Data["work_email"].Value<String>() },
                { "work_mobile" , userResult.Data["work_mobile"].Value<String>() },
                { "fullname" , userResult.Data["fullname"].Value<String>() },
                { "name" , userResult.Data["name"].Value<String>() }
            };


            return userDetail;
        }
        
        public void Dispose()
        {
            
        }
    }
}
