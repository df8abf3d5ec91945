/*
 * Holds one account read from the account list; ToString gives e.g. "001----Main" for account 001
 * named Main.
 */
namespace Selvirio.InstallTool
{
    public class ErpAccountInfo
    {
        public string AccountId { get; set; }
        public string AccountName { get; set; }
        public string ConnectionString { get; set; }
        public string ErpConnectParam { get; set; }

        public override string ToString()
        {
            return string.Format("{0}----{1}", AccountId, AccountName);
        }
    }    
}
