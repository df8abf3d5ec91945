// Stand-in for the Com.iWorker SDK's models: the reply envelope every call returns as JSON ("ret" 0 on
// success, "msg", "data") and the data of the sign-in and SKU list calls.
using Newtonsoft.Json.Linq;

namespace Com.iWorker.Model
{
    public class IWorkResponse<T>
    {
        public int Ret { get; set; }

        public string Msg { get; set; }

        public T Data { get; set; }
    }

    public class CheckAuthor
    {
        public string oauth_token { get; set; }

        public string oauth_token_secret { get; set; }
    }

    public class SkuList
    {
        public JArray Sku_List { get; set; }
    }
}
