/*
 * Main joins the command-line arguments into one string and offers it to each Dispatch method in a
 * fixed order. After dbtest, the first later dispatcher that finds its --command there does the
 * work and ends the run with 0. A command's parameters are key:value tokens after it, read with
 * MatchCommand and MatchParam. dbtest and testAccount return codes where any value above zero ends
 * the run and zero lets later commands be tried. Account commands list accounts through a COM
 * object into a dictionary keyed by account number, and several commands write files beside the
 * executable, while any exception makes Main print it and return -1.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using ADODB;
using Furious.Common;
using Selvirio.InstallTool.Properties;

namespace Selvirio.InstallTool
{
    class Program
    {
        #region 分发Command

        #region helper

        /// <summary>
        /// Returns the text after every occurrence of --command up to the next whitespace followed
        /// by --, matched case-insensitively. Example: "--config file:a.xml key:k --getDir server:s
        /// " gives "file:a.xml key:k" for config and "server:s" for getDir. A value that itself
        /// contains a space followed by -- is cut at that point.
        /// </summary>
        private static List<string> MatchCommand(string command, string commandLine)
        {
            // The appended "--" gives the last command a closing token; this needs whitespace
            // before it, which Main supplies by ending the line with a space.
            var line = string.Format("{0}{1}", commandLine, "--");
            var result = new List<string>();
            // The command name goes into the pattern as written, and at least one whitespace must
            // follow it, so --dbtestX is not taken as dbtest.
            var pattern = string.Format(@"(?<=--{0}[\s]+).+?(?=[\s]+--)", command);
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);
            var matchs = regex.Matches(line);
            foreach (Match match in matchs)
            {
                result.Add(match.Value);
            }
            return result;
        }

        /// <summary>
        /// Returns the value after attribName: up to the whitespace before the next word: token, or
        /// an empty string when the key is absent; only the first match counts.
        /// </summary>
        private static string MatchParam(string paramLine, string attribName)
        {
            // The sentinel acts as one more key, so the last value in the line also has a
            // following token to stop at.
            var line = string.Format("{0}{1}", paramLine, " __otherend__:");
            // Values may hold spaces as long as no space is followed by letters and a colon.
            // Example: "server:.\sql pass:a b" gives ".\sql" for server and "a b" for pass. The
            // key is matched case-insensitively and with no word boundary in front of it.
            var pattern = string.Format(@"(?<={0}:).+?(?=[\s]+\w+:)", attribName);
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);
            var match = regex.Match(line);
            if (match.Success)
            {
                return match.Value;
            }
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Uses only the first --dbtest. With dbname set it returns 0 when that database exists and
        /// 100 when it does not; authtype 1 adds user and pass, and any other value uses the
        /// overloads without them. Without dbname the TestConnection result is not used and 0 is
        /// returned unless the call throws. A 0 lets Main go on to the other commands.
        /// </summary>
        private static int DispatchDbTest(string commandLine)
        {
            var result = MatchCommand("dbtest", commandLine);
            if (result.Count > 0)
            {
                var dbServer = MatchParam(result[0], "server");
                var authtype = MatchParam(result[0], "authtype").Trim();
                var dbName = MatchParam(result[0], "dbname").Trim();
                var dbUser = MatchParam(result[0], "user");
                var dbPass = MatchParam(result[0], "pass");

                if (!String.IsNullOrEmpty(dbName))
                {
                    return !Equals(authtype, "1") ? MsDbTool.IsDbInstanceExists(dbServer, dbName) ? 0 : 100 : MsDbTool.IsDbInstanceExists(dbServer, dbName, dbUser, dbPass) ? 0 : 100;
                }
                if (!Equals(authtype, "1"))
                {
                    // windows认证登陆
                    MsDbTool.TestConnection(dbServer, dbName);
                }
                else
                {
                    // sql 身份验证
                    MsDbTool.TestConnection(dbServer, dbName, dbUser, dbPass);
                }

                
            }
            return 0;
        }

        /// <summary>
        /// Uses the first --getDir; authtype 1 selects the overload with user and pass, and the
        /// GetDbStoreDir result is not used here before returning true.
        /// </summary>
        private static bool DispatchGetDir(string commandLine)
        {
            var result = MatchCommand("getDir", commandLine);
            if (result.Count > 0)
            {
                var dbServer = MatchParam(result[0], "server");
                var authtype = MatchParam(result[0], "authtype").Trim();
                var dbUser = MatchParam(result[0], "user");
                var dbPass = MatchParam(result[0], "pass");

                if (!Equals(authtype, "1"))
                {
                    MsDbTool.GetDbStoreDir(dbServer);
                }
                else
                {
                    MsDbTool.GetDbStoreDir(dbServer, dbUser, dbPass);
                }
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the first --config's file, xpath, key and value to ModifyConfig, with any missing
        /// key arriving as an empty string.
        /// </summary>
        private static bool DispatchConfigSetting(string commandLine)
        {
            var result = MatchCommand("config", commandLine);
            if (result.Count > 0)
            {
                var file = MatchParam(result[0], "file");
                var xpath = MatchParam(result[0], "xpath");
                var key = MatchParam(result[0], "key");
                var value = MatchParam(result[0], "value");
                ConfigTool.ModifyConfig(file, xpath, key, value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Like revert, upfullver and updbconn, this handles every occurrence of its command, so
        /// one run can update several files, each with its own svnRoot and file.
        /// </summary>
        private static bool DispatchUpdateFileBuildVersion(string commandLine)
        {
            var result = MatchCommand("upver", commandLine);
            if (result.Count > 0)
            {
                foreach (var item in result)
                {
                    var svnRoot = MatchParam(item, "svnRoot");
                    var file = MatchParam(item, "file");
                    SvnTool.UpdateFileBuildVersion(svnRoot, file);
                    
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reverts the file of each --revert occurrence; failures inside RevertFileFromSvn do not
        /// come back here.
        /// </summary>
        private static bool DispatchRevertFile(string commandLine)
        {
            var result = MatchCommand("revert", commandLine);
            if (result.Count > 0)
            {
                foreach (var item in result)
                {
                    var file = MatchParam(item, "file");
                    SvnTool.RevertFileFromSvn(file);
                }
                return true;
            }
            return false;
        } 

        /// <summary>
        /// For each --upfullver occurrence, copies the version found in verfile into upfile.
        /// </summary>
        private static bool DispatchUpdateFileFullVersion(string commandLine)
        {
            var result = MatchCommand("upfullver", commandLine);
            if (result.Count > 0)
            {
                foreach (var item in result)
                {
                    var verFile = MatchParam(item, "verfile");
                    var upFile = MatchParam(item, "upfile");
                    SvnTool.UpdateFileFullVersion(verFile, upFile);
                }
                return true;
            }
            return false;
        }

        private static bool DispatchUpdateDbConnectionConfig(string commandLine)
        {
            var result = MatchCommand("updbconn", commandLine);
            if (result.Count > 0)
            {
                // Each occurrence carries both the target config location (file, xpath, key) and
                // the database settings; authtype is passed on as text rather than choosing an
                // overload here.
                foreach (var item in result)
                {
                    var file = MatchParam(item, "file");
                    var xpath = MatchParam(item, "xpath");
                    var key = MatchParam(item, "key");

                    var dbServer = MatchParam(item, "server");
                    var authtype = MatchParam(item, "authtype").Trim();
                    var dbName = MatchParam(item, "dbname").Trim();
                    var dbUser = MatchParam(item, "user");
                    var dbPass = MatchParam(item, "pass");

                    MsDbTool.UpdateConnectionConfig(dbServer, dbName, authtype, dbUser, dbPass, file, xpath, key);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the first --createDB; dbInstance, mdbFolder and logFolder go to CreateDataBase,
        /// with authtype 1 choosing the overload that also takes user and pass.
        /// </summary>
        private static bool DispatchCreateDataBase(string commandLine)
        {
            var result = MatchCommand("createDB", commandLine);
            if (result.Count > 0)
            {
                var dbServer = MatchParam(result[0], "server");
                var authtype = MatchParam(result[0], "authtype").Trim();
                var dbUser = MatchParam(result[0], "user");
                var dbPass = MatchParam(result[0], "pass");
                var dbInstance = MatchParam(result[0], "dbInstance");
                var mdbFolder = MatchParam(result[0], "mdbFolder");
                var logFolder = MatchParam(result[0], "logFolder");

                if (!Equals(authtype, "1"))
                {
                    MsDbTool.CreateDataBase(dbServer, dbInstance, mdbFolder, logFolder);
                }
                else
                {
                    MsDbTool.CreateDataBase(dbServer, dbInstance, dbUser, dbPass, mdbFolder, logFolder);
                }
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the first --runScript's script value on server and dbname, adding user and pass
        /// when authtype is 1.
        /// </summary>
        private static bool DispatchScript(string commandLine)
        {
            var result = MatchCommand("runScript", commandLine);
            if (result.Count > 0)
            {
                var dbServer = MatchParam(result[0], "server");
                var dbName = MatchParam(result[0], "dbname").Trim();
                var authtype = MatchParam(result[0], "authtype").Trim();
                var dbUser = MatchParam(result[0], "user");
                var dbPass = MatchParam(result[0], "pass");
                var script = MatchParam(result[0], "script");
                
                if (!Equals(authtype, "1"))
                {
                    MsDbTool.RunSqlScript(dbServer, dbName, script);
                }
                else
                {
                    MsDbTool.RunSqlScript(dbServer, dbName, dbUser, dbPass, script);
                }

                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Order matters: apart from dbtest and testAccount, which return 0 to fall through when
        /// they pass, only the first command in this sequence that is present runs. Returns 0 when
        /// nothing matches and -1 when any step throws.
        /// </summary>
        private static int Main(string[] args)
        {
            try
            {
                var builder = new StringBuilder();
                // Each argument is followed by a space, e.g. {"--dbtest","server:s"} becomes
                // "--dbtest server:s ", giving MatchCommand the trailing whitespace it needs.
                foreach (var arg in args)
                {
                    builder.Append(arg);
                    builder.Append(" ");
                }

                var commandLine = builder.ToString();

                //  测试Sql
                var retValue = DispatchDbTest(commandLine);
                // The 100 from dbtest, a database that was not found, becomes the exit code.
                if (retValue > 0)
                {
                    return retValue;
                }

                //  配置文件操作，设置节点属性
                if (DispatchConfigSetting(commandLine))
                {
                    return 0;
                }

                //  获取文件目录
                if (DispatchGetDir(commandLine))
                {
                    return 0;
                }

                if (DispatchCreateDataBase(commandLine))
                {
                    return 0;
                }

                if (DispatchScript(commandLine))
                {
                    return 0;
                }

                // 更新程序集文件中的SVN版本
                if (DispatchUpdateFileBuildVersion(commandLine))
                {
                    return 0;
                }


                // 更新程序集文件中的完整版本号
                if (DispatchUpdateFileFullVersion(commandLine))
                {
                    return 0;
                }

                // 还原当前SVN工作目录下的文件
                if (DispatchRevertFile(commandLine))
                {
                    return 0;
                }

                if (DispatchUpdateDbConnectionConfig(commandLine))
                {
                    return 0;
                }

                if (DispatchReadCommunicationConfig(commandLine))
                {
                    return 0;
                }

                // Writes the account list to initErpLink.ini beside the executable.
                if (DispatchGetAllErpAccountsInSystem(commandLine))
                {
                    return 0;
                }
                //  检查测试Account是否已存在
                retValue = DispactchTestAccount(commandLine);
                // testAccount gives 90 when no accounts are listed and 100 when a selected account
                // cannot be reached; either becomes the exit code before initAccount is tried.
                if (retValue > 0)
                {
                    return retValue;
                }

                //帐套初始化
                if (DispatchInitAccount(commandLine))
                {
                    return 0;
                }

                if (DispatchTestKingdee(commandLine))
                {
                    return 0;
                }
                // No recognised command, or only passing tests, still exits with 0.
                return 0;
            }
            catch (Exception ex)
            {
                // The exception text, with its stack trace, goes to standard output, and -1 keeps
                // it apart from the codes 90 and 100.
                Console.WriteLine(ex);
                return -1;
            }
        }

        /// <summary>
        /// Only checks that the COM object can be created; if creation throws, Main returns -1.
        /// </summary>
        private static bool DispatchTestKingdee(string commandLine)
        {
            var result = MatchCommand("testKingdee", commandLine);
            if (result.Count > 0)
            {
                ComUtils.GetComInstance("KDLogin.clsLogin");
                return true;
            }
            return false;
        }

        /// <summary>
        /// For each selected account, writes adminsql.sql, runs script on the account's own
        /// database when it looks uninitialised or isUpdate is 1, then runs adminSql on the
        /// command-line server if one is given. Accounts come from GetErp, and an id not among them
        /// throws from the dictionary lookup.
        /// </summary>
        private static bool DispatchInitAccount(string commandLine)
        {
            var result = MatchCommand("initAccount", commandLine);
            if (result.Count > 0)
            {
                var script = MatchParam(result[0], "script");
                var selectedIds = MatchParam(result[0], "selectedErpAccount");
                // Ids are split on '|', e.g. "001|003" gives two accounts; an empty parameter
                // gives one empty id, which is looked up like any other.
                var selectedIdArr = selectedIds.Split(new []{'|'});
                var erps = GetErp();
                // An empty account list throws, which Main reports as -1.
                if (erps.Count == 0)
                {
                    throw new Exception();
                }
                foreach (var selectedId in selectedIdArr)
                {
                    var erp = erps[selectedId];
                    
                    //工具服务器
                    var builder = new SqlConnectionStringBuilder(erp.ConnectionString);
                    string dbServer = builder.DataSource;
                    string dbName = builder.InitialCatalog;
                    string dbUser = builder.UserID;
                    string dbPass = builder.Password;
                    // The Persist Security Info flag of the stored connection string decides below
                    // whether user and pass are used; when false the overloads without them are
                    // chosen.
                    bool authType = builder.PersistSecurityInfo;

                    // fid is both the instance row id and the user's FInstanceID, and frid is both
                    // the user row id and the role mapping's FUserID, which links the three
                    // inserted rows.
                    var fid = Guid.NewGuid();//feituo_db1的用户id
                    var frid = Guid.NewGuid();
                    var fuid = Guid.NewGuid();

                    // Single quotes are doubled because id and name are placed inside N'...'
                    // literals. The script inserts an instance, an Administrator user and a role
                    // mapping, each only when its guard count is 0, and {15} is "\n" so every GO
                    // sits on a line of its own.
                    var accountId = erp.AccountId.Replace("'", "''");
                    var accountName = erp.AccountName.Replace("'", "''");

                    //执行方案统一身份用户
                    var preusql = string.Format(@"if((select COUNT(1) from T_ErpInstance where FNumber=N'{0}')=0) INSERT INTO [T_ErpInstance] ([FRowID], [FErpID], [FNumber], [FName], [FAdapterID]) VALUES (N'{1}', N'{2}',N'{3}',N'{4}',{5}) {15} Go {15} if((select COUNT(1) from T_User where FInstanceID=N'{6}')=0) INSERT INTO [T_User] ([FRowID], [FInstanceID], [FName]) VALUES (N'{7}', N'{8}', N'{9}') {15} GO {15} if((select COUNT(1) from T_RoleMapping where FRoleID=N'{10}' and FUserID=N'{11}')=0) INSERT INTO [T_RoleMapping] ([FRowID], [FRoleID], [FUserID]) VALUES (N'{12}', N'{13}', N'{14}') {15} Go {15} ",
                       accountId, fid, "{00000000-0000-0000-0000-000000000001}",
                       accountId, accountName, "NULL",
                       fid, frid, fid, "Administrator",
                       "5BC484EC-83C4-4949-8FDF-A1BED70BCD91",
                       frid,
                       fuid,
                       "5BC484EC-83C4-4949-8FDF-A1BED70BCD91", frid, "\n");

                    //生成临时sql文件
                    var filename = Assembly.GetExecutingAssembly().Location;
                    // The file is rebuilt beside the executable on every iteration, so after the
                    // loop it holds the last account's script.
                    var execpath = Path.GetDirectoryName(filename) ?? string.Empty;
                    var sqlName = Path.Combine(execpath, "adminsql.sql");
                    if (File.Exists(sqlName))
                    {
                        File.Delete(sqlName);
                    }
                    // UTF8 here makes the StreamWriter start the file with a byte order mark; the
                    // writer is flushed before the stream closes.
                    using (var fs = new FileStream(sqlName, FileMode.Create, FileAccess.ReadWrite))
                    {
                        var writer = new StreamWriter(fs, Encoding.UTF8);
                        writer.WriteLine(preusql);
                        writer.Flush();
                        fs.Flush();
                        fs.Close();
                    }

                    //初始化master账套
                    var adminSql = MatchParam(result[0], "adminSql");
                    // These command-line settings are the same for every account and describe
                    // where adminSql runs, separate from the account's own database.
                    var server = MatchParam(result[0], "server");
                    var dbname = MatchParam(result[0], "dbname").Trim();
                    var authtype = MatchParam(result[0], "authtype").Trim();
                    var dbUser1 = MatchParam(result[0], "user");
                    var dbPass1 = MatchParam(result[0], "pass");
                    var update = MatchParam(result[0], "isUpdate");
                    //判断账套是否存在
                    var connectionString = authType ? MsDbTool.CreateConnectionString(dbServer, dbName, dbUser, dbPass) : MsDbTool.CreateConnectionString(dbServer, dbName);
                    // The connection below uses the account's own server and database, not the
                    // command-line server.
                    var IsMasterExist=false;
                    using (var  conn=new SqlConnection(connectionString))
                    {
                        conn.Open();
                        using (SqlCommand cmd = new SqlCommand(Resources.Sql_GetBarcodeTable, conn))
                        {
                            // The account database counts as initialised when the
                            // Sql_GetBarcodeTable resource query returns a non-null first value.
                            IsMasterExist = cmd.ExecuteScalar() != null;
                        }
                    }
                    //账套不存在或者强制更新
                    if (!IsMasterExist||Equals(update,"1"))
                    {
                        if (authType)
                        {
                            MsDbTool.RunSqlScript(dbServer, dbName, dbUser, dbPass, script);
                        }
                        else
                        {
                            MsDbTool.RunSqlScript(dbServer, dbName, script);
                        }                       
                    }

                    //初始化admin账套
                    if (string.IsNullOrEmpty(server))
                    {
                        // Without a server parameter the adminSql step is skipped for this
                        // account.
                        continue;
                    }
                   
                    // Here the command-line authtype, not the stored flag, chooses the login
                    // overload.
                    if (!Equals(authtype, "1"))
                    {
                        MsDbTool.RunSqlScript(server, dbname, adminSql);
                    }
                    else
                    {
                        MsDbTool.RunSqlScript(server, dbname, dbUser1, dbPass1, adminSql);
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks each selected account's stored connection before initialisation. Returns 90 if no
        /// accounts are listed, 100 at the first account whose lookup or connection throws, after a
        /// message box, and 0 otherwise, including when --testAccount is absent.
        /// </summary>
        private static int DispactchTestAccount(string commandLine)
        {
            var result = MatchCommand("testAccount", commandLine);
            if (result.Count > 0)
            {
                var selectedIds = MatchParam(result[0], "selectedErpAccount");
                var selectedIdArr = selectedIds.Split(new[] { '|' });
                var erps = GetErp();
                if (erps.Count==0)
                {
                    return 90;
                }
                foreach (var selectedId in selectedIdArr)
                {
                    string accountID = selectedId;
                    try
                    {
                        // A missing id throws inside the try, so it is reported the same way as a
                        // failed connection.
                        var erp = erps[selectedId];
                        //工具服务器
                        var builer = new SqlConnectionStringBuilder(erp.ConnectionString);
                        string dbServer = builer.DataSource;
                        string dbName = builer.InitialCatalog;
                        string dbUser = builer.UserID;
                        string dbPass = builer.Password;
                        bool authType = builer.PersistSecurityInfo;

                        if (authType)
                        {
                            MsDbTool.TestConnection(dbServer, dbName, dbUser, dbPass);
                        }
                        else
                        {
                            MsDbTool.TestConnection(dbServer, dbName);
                        }
                        
                    }
                    catch
                    {
                        MessageBox.Show(string.Format("'{0}'的连接设置有问题。",accountID));
                        // The loop stops at the first failing account, and later accounts are not
                        // tested.
                        return 100;
                    }
                }

                return 0;
            }
            return 0;
        }

        /// <summary>
        /// The command takes no parameters and writes out GetErp's full list.
        /// </summary>
        private static bool DispatchGetAllErpAccountsInSystem(string commandLine)
        {
            var result = MatchCommand("getAllErpAccountsInSystem", commandLine);
            if (result.Count > 0)
            {
                var erps = GetErp();
                WriteAccountsToTempFile(erps);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces initErpLink.ini beside the executable with a [Settings] block for a checkbox
        /// list sorted on column 1, two column headings for number and name, one icon entry, then
        /// one [Item n] section per account. Encoding.Default writes it in the system code page
        /// rather than UTF-8.
        /// </summary>
        private static void WriteAccountsToTempFile(Dictionary<string, ErpAccountInfo> list)
        {
            var filename = Assembly.GetExecutingAssembly().Location;
            var execpath = Path.GetDirectoryName(filename) ?? string.Empty;
            var iniName = Path.Combine(execpath, "initErpLink.ini");
            using (var fs = new FileStream(iniName, FileMode.Create, FileAccess.ReadWrite))
            {
                var w = new StreamWriter(fs, Encoding.Default);
                w.WriteLine("[Settings]");
                w.WriteLine("Type=ListView");
                w.WriteLine("HeadingText=选择需要初始化的帐套，至少选择一个，点下一步继续。");
                w.WriteLine("GroupText=当前系统所有帐套");
                w.WriteLine("Sort=ascending");
                w.WriteLine("SortByColumn=1");
                w.WriteLine("SingleSelect=0");
                w.WriteLine("ColumnHeader=1");
                w.WriteLine("CheckBoxes=1");
                w.WriteLine("");
                w.WriteLine("[Columns]");
                w.WriteLine("Column1=帐套号");
                w.WriteLine("Column1Width=150");
                w.WriteLine("Column2=帐套名称");
                w.WriteLine("Column2Width=150");
                w.WriteLine("");
                w.WriteLine("[Icons]");
                w.WriteLine("IconCount=1");
                w.WriteLine("Icon1=");
                w.WriteLine("");
                var count = 0;
                foreach (var erp in list.Values)
                {

                    // Pre-increment numbers the sections from 1, e.g. two accounts give [Item 1]
                    // and [Item 2].
                    w.WriteLine("[Item {0}]", ++count);
                    w.WriteLine("Text={0}", erp.AccountId);
                    w.WriteLine("SubItem1={0}", erp.AccountName);
                    w.WriteLine("IconIndex=1");
                    w.WriteLine("");
                }
                w.Flush();
                fs.Flush();
                fs.Close();
            }
        }

        /// <summary>
        /// Calls the COM object's GetAccountList for an ADODB Recordset and walks it to EOF,
        /// building one ErpAccountInfo per row keyed by FAcctNumber; a repeated account number
        /// makes Dictionary.Add throw.
        /// </summary>
        private static Dictionary<string, ErpAccountInfo> GetErp()
        {
            var lst = new Dictionary<string, ErpAccountInfo>();
            var kdLogin = ComUtils.GetComInstance("KDLogin.clsLogin");
            var rst = (Recordset)ComUtils.ComMethodInvoke(kdLogin, "GetAccountList");
            while (!rst.EOF)
            {
                var erpConnParam = rst.Fields["FConnectString"].Value.ToString();
                // The OLE DB Provider keyword is removed because SqlConnectionStringBuilder
                // rejects it as unsupported; only this exact text is matched, so other spellings
                // stay in.
                var iIdx = erpConnParam.IndexOf("Provider=SQLOLEDB.1;");
                if (iIdx >= 0)
                {
                    erpConnParam = erpConnParam.Replace("Provider=SQLOLEDB.1;", "");
                }
                var erp = new ErpAccountInfo
                              {
                                  AccountId = rst.Fields["FAcctNumber"].Value.ToString(),
                                  AccountName = rst.Fields["FAcctName"].Value.ToString(),
                                  ConnectionString = erpConnParam,
                                  ErpConnectParam = rst.Fields["FAcctID"].Value.ToString(),
                              };
                lst.Add(erp.AccountId, erp);
                rst.MoveNext();
            }
            return lst;
        }
        /// <summary>
        /// 读取通讯录配置表
        /// </summary>
        /// <param name="commandLine"></param>
        /// <returns></returns>
        private static bool DispatchReadCommunicationConfig(string commandLine)
        {
            // Uses the first --getCommunicationConfig, where CommunicationPath is the directory
            // holding Communication.config.
            var result = MatchCommand("getCommunicationConfig", commandLine);
            if (result.Count > 0)
            {
                var path = MatchParam(result[0], "CommunicationPath");
                GetConcifg(path);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reads a connection string from Communication.config in cfilePath and writes its server,
        /// database, user and password as four lines of dbstring.txt beside the executable,
        /// replacing any earlier file. Nothing is written when the config file does not exist.
        /// </summary>
        private static void GetConcifg(string cfilePath)
        {
            string connectionString= string.Empty;
            XmlNode node;
            var doc = new XmlDocument();//新建文档实例
            var cfilePath1 = Path.Combine(cfilePath, "Communication.config");
            if (File.Exists(cfilePath1))
            {
                var xr = XmlReader.Create(cfilePath1, new XmlReaderSettings
                {
                    IgnoreComments = true //忽略注解
                });
                doc.Load(xr); //加载配置文件
                xr.Close();
                // The XPath points at the value element of the constructor parameter named
                // connectionString; when it is absent the string stays empty and all four written
                // lines are empty.
                node = doc.SelectSingleNode("configuration/unity/containers/container/types/type/typeConfig/" +
                                  "constructor/param[@name='connectionString']/value");//读取数据访问配置节点
                if (node != null)
                {
                    // The first attribute of the value element is taken as the connection string,
                    // whatever its name.
                    if (node.Attributes != null) connectionString = node.Attributes[0].Value;
                }
                var builder = new SqlConnectionStringBuilder(connectionString);
                string dbServer = builder.DataSource;
                string dbName = builder.InitialCatalog;
                string dbUser = builder.UserID;
                string dbPass = builder.Password;

                var Info = Assembly.GetExecutingAssembly().Location;
                var dir = Path.GetDirectoryName(Info) ?? string.Empty;
                var file = Path.Combine(dir, "dbstring.txt");
                using (var fs = new FileStream(file, FileMode.Create, FileAccess.ReadWrite))
                {
                    var w = new StreamWriter(fs, Encoding.Default);
                    // The line order is fixed as server, database, user, password.
                    w.WriteLine(String.Equals(dbServer, string.Empty)?string.Empty:dbServer); //写数据配置
                    w.WriteLine(String.Equals(dbName, string.Empty) ? string.Empty : dbName); //写数据配置
                    w.WriteLine(String.Equals(dbUser, string.Empty) ? string.Empty : dbUser); //写数据配置
                    w.WriteLine(String.Equals(dbPass, string.Empty) ? string.Empty : dbPass); //写数据配置
                    w.Flush();
                    fs.Flush();
                    fs.Close();
                }
            }

        }
    }
}
