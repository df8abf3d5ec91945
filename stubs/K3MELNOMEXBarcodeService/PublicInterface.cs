// Stand-in for the ERP-side barcode service COM object (ProgId "K3MELNOMEXBarcodeService.PublicInterface"),
// reached by late binding. The ERP is not here: Version gives the ERP edition the program's appSettings name,
//   <add key="K3MELNOMEXBarcodeService.Version" value="..." />
// or an empty string when none is set. CommitBill is the ERP's own posting of a bill, plainly: the bill is recorded
// in the account's database (t_ErpBill and its t_ErpBillEntry rows, 023 Schema/ErpAccount.sqlite.sql) and its number
// answered.
using System;
using System.Configuration;
using System.Data.SQLite;
using System.Globalization;
using System.Runtime.InteropServices;

namespace K3MELNOMEXBarcodeService
{
    [ComVisible(true)]
    [ProgId("K3MELNOMEXBarcodeService.PublicInterface")]
    public class PublicInterface
    {
        /// <summary>The ERP edition of the account that <paramref name="accountArguments"/> describe.</summary>
        public string Version(string accountArguments)
        {
            ConfigurationManager.RefreshSection("appSettings");
            return ConfigurationManager.AppSettings["K3MELNOMEXBarcodeService.Version"] ?? string.Empty;
        }

        /// <summary>
        /// Posts a bill of type <paramref name="billKey"/> (made from a <paramref name="sourceBillKey"/> bill, red when
        /// <paramref name="robFlag"/> is 2) into the account's database: its header and each entry as the text the
        /// caller gives (JSON). Returns the bill's number, the type's key and the bill's id, e.g. "41-000001".
        /// </summary>
        public string CommitBill(string connectString, string billKey, string sourceBillKey, int robFlag, string userName,
            string header, string[] entries)
        {
            using (var connection = new SQLiteConnection(connectString))
            {
                connection.Open();
                using (SQLiteTransaction transaction = (SQLiteTransaction)connection.BeginTransaction())
                {
                    Execute(connection, transaction, "Insert Into t_ErpBill (FTranType, FSourceTranType, FROB, FDate, FBillerName, FHeader) Values (@FTranType, @FSourceTranType, @FROB, @FDate, @FBillerName, @FHeader)",
                        "@FTranType", billKey, "@FSourceTranType", sourceBillKey, "@FROB", robFlag, "@FDate", DateTime.Now, "@FBillerName", userName, "@FHeader", header);
                    long interId = Convert.ToInt64(Execute(connection, transaction, "Select last_insert_rowid()"));
                    string billNo = string.Format(CultureInfo.InvariantCulture, "{0}-{1:000000}", billKey, interId);
                    Execute(connection, transaction, "Update t_ErpBill Set FBillNo = @FBillNo Where FInterID = @FInterID", "@FBillNo", billNo, "@FInterID", interId);
                    for (int i = 0; i < entries.Length; i++)
                    {
                        Execute(connection, transaction, "Insert Into t_ErpBillEntry (FInterID, FEntryID, FValues) Values (@FInterID, @FEntryID, @FValues)",
                            "@FInterID", interId, "@FEntryID", i + 1, "@FValues", entries[i]);
                    }
                    transaction.Commit();
                    return billNo;
                }
            }
        }

        private static object Execute(SQLiteConnection connection, SQLiteTransaction transaction, string sql, params object[] parameters)
        {
            using (var command = new SQLiteCommand(sql, connection))
            {
                command.Transaction = transaction;
                for (int i = 0; i < parameters.Length; i += 2)
                {
                    command.Parameters.Add(new SQLiteParameter((string)parameters[i], parameters[i + 1] ?? DBNull.Value));
                }
                return command.ExecuteScalar();
            }
        }
    }
}
