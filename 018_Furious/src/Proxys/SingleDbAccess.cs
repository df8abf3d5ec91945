using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Furious.Common;
using Furious.Data;

namespace Furious.Proxys {
	/// <summary>
	/// 单数据库存取代理
	/// </summary>
	public class SingleDbAccess : ISingleDbAccess, IProxyMethod {
		/// <summary>
		/// 服务主键
		/// </summary>
		private readonly string serviceKey;

		/// <summary>
		/// 初始化<see cref="SingleDbAccess"/>类的新实例
		/// </summary>
		/// <param name="serviceKey">服务主键</param>
		public SingleDbAccess(string serviceKey) {
			// The key is stored once and cannot be changed afterwards, because the field is
			// readonly.
			this.serviceKey = serviceKey;
		}

		/// <summary>
		/// 初始化<see cref="SingleDbAccess"/>类的新实例
		/// </summary>
		public SingleDbAccess() {
		}

		/// <summary>
		/// 得到服务主键
		/// </summary>
		/// <value>服务主键</value>
		public string ServiceKey {
			// When the parameterless constructor was used this returns null, since nothing assigns
			// the field.
			get { return serviceKey; }
		}

		#region ISingleDbAccess 成员

		/// <summary>
		/// 使用当前的<see cref="ServiceKey"/>属性所对应的连接字符串创建数据库连接对象
		/// </summary>
		/// <returns>
		/// 数据库连接对象
		/// </returns>
		public DbConnection CreateConnection() {
			// Calling this body directly always throws NotSupportedException; no connection is
			// created in this class.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，一个第一行第一列的值
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 第一行第一列的值
		/// </returns>
		public object ExecuteScalar(string commandText, params object[] arguments) {
			// The body itself always throws NotSupportedException; no scalar is computed here.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，一个第一行第一列的值
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 第一行第一列的值
		/// </returns>
		public object ExecuteScalar(string commandText, IgnoreCaseHashtable arguments) {
			// This body throws NotSupportedException whatever arguments are given.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，一个第一行第一列的值
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 第一行第一列的值
		/// </returns>
		public object ExecuteScalar(string commandText, IsolationLevel isolationLevel, params object[] arguments) {
			// This body throws NotSupportedException; the isolation level is never read here.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，一个第一行第一列的值
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 第一行第一列的值
		/// </returns>
		public object ExecuteScalar(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments) {
			// This body throws NotSupportedException for every input.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 执行命令并返回
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 第一行第一列的值
		/// </returns>
		public object ExecuteScalar(DbTransaction dbTransaction, string commandText, params object[] arguments) {
			// Overloads that take a DbTransaction always throw NotSupportedException, so a caller
			// cannot enlist this proxy in an outside transaction.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 执行命令并返回
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 第一行第一列的值
		/// </returns>
		public object ExecuteScalar(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments) {
			// Transaction overloads always throw NotSupportedException.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行没有返回的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		public void ExecuteNonQuery(string commandText, params object[] arguments) { }

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行没有返回的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		public void ExecuteNonQuery(string commandText, IgnoreCaseHashtable arguments) { }

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行没有返回的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		public void ExecuteNonQuery(string commandText, IsolationLevel isolationLevel, params object[] arguments) { }

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行没有返回的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		public void ExecuteNonQuery(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments) { }

		/// <summary>
		/// 执行命令
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, params object[] arguments) {
			// A DbTransaction cannot be passed in; this always throws NotSupportedException.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 执行命令
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments) {
			// Always throws NotSupportedException, even when the transaction is null.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回表的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTable(string commandText, params object[] arguments) {
			// The table is built from the record set through ToDataTable, so any failure in
			// ExecuteDbRecordInstances surfaces here unchanged.
			return ExecuteDbRecordInstances(commandText, arguments).ToDataTable();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回表的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTable(string commandText, IgnoreCaseHashtable arguments) {
			// Arguments are matched by name through the case-insensitive hashtable, so "Id" and
			// "ID" address the same parameter.
			return ExecuteDbRecordInstances(commandText, arguments).ToDataTable();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回表的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTable(string commandText, IsolationLevel isolationLevel, params object[] arguments) {
			// The isolation level is handed on to the record-instance call; this method sets up no
			// transaction itself.
			return ExecuteDbRecordInstances(commandText, isolationLevel, arguments).ToDataTable();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回表的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTable(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments) {
			// Named arguments with an isolation level; the table comes from converting the
			// returned record set.
			return ExecuteDbRecordInstances(commandText, isolationLevel, arguments).ToDataTable();
		}

		/// <summary>
		/// 执行一条返回表的命令
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, params object[] arguments) {
			// Always throws NotSupportedException; tables cannot be read inside a caller's
			// transaction.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 执行一条返回表的命令
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments) {
			// Always throws NotSupportedException.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回表的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTableSchema(string commandText, params object[] arguments) {
			// This body is the same as ExecuteTable, so both return a table built from the full
			// record set.
			return ExecuteDbRecordInstances(commandText, arguments).ToDataTable();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回表的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTableSchema(string commandText, IgnoreCaseHashtable arguments) {
			// Same path as the named-argument ExecuteTable overload.
			return ExecuteDbRecordInstances(commandText, arguments).ToDataTable();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回表的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTableSchema(string commandText, IsolationLevel isolationLevel, params object[] arguments) {
			// Isolation level passed through; the table is produced by ToDataTable on the record
			// set.
			return ExecuteDbRecordInstances(commandText, isolationLevel, arguments).ToDataTable();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回表的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTableSchema(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments) {
			// Named arguments and isolation level pass through to the record-instance call.
			return ExecuteDbRecordInstances(commandText, isolationLevel, arguments).ToDataTable();
		}

		/// <summary>
		/// 执行一条返回表的命令
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, params object[] arguments) {
			// Always throws NotSupportedException.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 执行一条返回表的命令
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回一个表
		/// </returns>
		public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments) {
			// Always throws NotSupportedException.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>
		/// </returns>
		public IgnoreCaseHashtable ExecuteDbRecord(string commandText, params object[] arguments) {
			// The records are walked through the non-generic enumerator, so each item is cast back
			// to IgnoreCaseHashtable.
			IEnumerator ienum = ExecuteDbRecordInstances(commandText, arguments).Records.GetEnumerator();
			// Only the first row is converted; any further rows the command returns are never
			// read, and the enumerator is not disposed or drained here.
			if (ienum.MoveNext()) return (IgnoreCaseHashtable)ienum.Current;
			// Null, not an empty hashtable, means the command produced no rows, so callers must
			// check for null before reading fields.
			return null;
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>
		/// </returns>
		public IgnoreCaseHashtable ExecuteDbRecord(string commandText, IgnoreCaseHashtable arguments) {
			IEnumerator ienum = ExecuteDbRecordInstances(commandText, arguments).Records.GetEnumerator();
			// As in the positional-argument overload, only the first row becomes a hashtable, and
			// null is returned when there are no rows.
			if (ienum.MoveNext()) return (IgnoreCaseHashtable)ienum.Current;
			return null;
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>
		/// </returns>
		public IgnoreCaseHashtable ExecuteDbRecord(string commandText, IsolationLevel isolationLevel, params object[] arguments) {
			IEnumerator ienum = ExecuteDbRecordInstances(commandText, isolationLevel, arguments).Records.GetEnumerator();
			// The isolation level is passed on unchanged; only the first row is read, and an empty
			// result gives null.
			if (ienum.MoveNext()) return (IgnoreCaseHashtable)ienum.Current;
			return null;
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>
		/// </returns>
		public IgnoreCaseHashtable ExecuteDbRecord(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments) {
			IEnumerator ienum = ExecuteDbRecordInstances(commandText, isolationLevel, arguments).Records.GetEnumerator();
			// First row or null, under the requested isolation level, with the arguments given by
			// name in the hashtable.
			if (ienum.MoveNext()) return (IgnoreCaseHashtable)ienum.Current;
			return null;
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>泛型的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>泛型
		/// </returns>
		public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, params object[] arguments) {
			// Every row-returning call in this class goes through ExecuteDbRecordInstances, so its
			// overload set decides which argument forms and isolation levels the derived methods
			// accept.
			DbRecordInstances instances = ExecuteDbRecordInstances(commandText, arguments);
			// A new list is built on every call, so the caller owns it and may change it without
			// touching the record set.
			IList<IgnoreCaseHashtable> result = new List<IgnoreCaseHashtable>();
			// Each row becomes its own IgnoreCaseHashtable, in the order the instances enumerate
			// them; an empty result gives an empty list, never null, unlike ExecuteDbRecord.
			foreach (IgnoreCaseHashtable m in instances.Records) result.Add(m);
			return result;
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>泛型的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>泛型
		/// </returns>
		public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IgnoreCaseHashtable arguments) {
			DbRecordInstances instances = ExecuteDbRecordInstances(commandText, arguments);
			// Same conversion as the positional overload: one hashtable per row, and an empty list
			// when there are no rows.
			IList<IgnoreCaseHashtable> result = new List<IgnoreCaseHashtable>();
			foreach (IgnoreCaseHashtable m in instances.Records) result.Add(m);
			return result;
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>泛型的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>泛型
		/// </returns>
		public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IsolationLevel isolationLevel, params object[] arguments) {
			// The isolation level goes straight to the record-instance call; this method applies
			// none of its own.
			DbRecordInstances instances = ExecuteDbRecordInstances(commandText, isolationLevel, arguments);
			IList<IgnoreCaseHashtable> result = new List<IgnoreCaseHashtable>();
			foreach (IgnoreCaseHashtable m in instances.Records) result.Add(m);
			return result;
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>泛型的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>泛型
		/// </returns>
		public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments) {
			// Named arguments and the isolation level are both passed through; the result is a
			// fresh list with one hashtable per row.
			DbRecordInstances instances = ExecuteDbRecordInstances(commandText, isolationLevel, arguments);
			IList<IgnoreCaseHashtable> result = new List<IgnoreCaseHashtable>();
			foreach (IgnoreCaseHashtable m in instances.Records) result.Add(m);
			return result;
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>泛型的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>泛型
		/// </returns>
		public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, params object[] arguments) {
			// This body matches ExecuteDbRecords line for line, so the two methods return the same
			// rows for the same input.
			DbRecordInstances instances = ExecuteDbRecordInstances(commandText, arguments);
			IList<IgnoreCaseHashtable> result = new List<IgnoreCaseHashtable>();
			foreach (IgnoreCaseHashtable m in instances.Records) result.Add(m);
			return result;
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>泛型的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>泛型
		/// </returns>
		public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IgnoreCaseHashtable arguments) {
			// One hashtable per row; no rows gives an empty list.
			DbRecordInstances instances = ExecuteDbRecordInstances(commandText, arguments);
			IList<IgnoreCaseHashtable> result = new List<IgnoreCaseHashtable>();
			foreach (IgnoreCaseHashtable m in instances.Records) result.Add(m);
			return result;
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>泛型的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>泛型
		/// </returns>
		public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IsolationLevel isolationLevel, params object[] arguments) {
			// The isolation level is passed through unchanged to the record-instance call.
			DbRecordInstances instances = ExecuteDbRecordInstances(commandText, isolationLevel, arguments);
			IList<IgnoreCaseHashtable> result = new List<IgnoreCaseHashtable>();
			foreach (IgnoreCaseHashtable m in instances.Records) result.Add(m);
			return result;
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回<see href="IgnoreCaseHashtable"/>泛型的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>泛型
		/// </returns>
		public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments) {
			// Named arguments and the isolation level both pass through; the list is empty when no
			// rows come back.
			DbRecordInstances instances = ExecuteDbRecordInstances(commandText, isolationLevel, arguments);
			IList<IgnoreCaseHashtable> result = new List<IgnoreCaseHashtable>();
			foreach (IgnoreCaseHashtable m in instances.Records) result.Add(m);
			return result;
		}

		/// <summary>
		/// 执行一条返回<see href="IgnoreCaseHashtable"/>泛型的命令
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>泛型
		/// </returns>
		public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, params object[] arguments) {
			// Always throws NotSupportedException; the transaction parameter is never read.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 执行一条返回<see href="IgnoreCaseHashtable"/>泛型的命令
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回<see href="IgnoreCaseHashtable"/>泛型
		/// </returns>
		public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments) {
			// Always throws NotSupportedException.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回结果的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回DbRecordInstances
		/// </returns>
		public DbRecordInstances ExecuteDbRecordInstances(string commandText, params object[] arguments) {
			// Every table and record method built on this call fails the same way if this body
			// runs directly, because this body always throws NotSupportedException.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回结果的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回DbRecordInstances
		/// </returns>
		public DbRecordInstances ExecuteDbRecordInstances(string commandText, IsolationLevel isolationLevel, params object[] arguments) {
			// This body always throws NotSupportedException, and every isolation-level table or
			// record method relies on it.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回结果的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回DbRecordInstances
		/// </returns>
		public DbRecordInstances ExecuteDbRecordInstances(string commandText, IgnoreCaseHashtable arguments) {
			// This body always throws NotSupportedException; the named-argument helpers above all
			// call it.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 通过<see cref="ServiceKey"/>属性所对应数据服务设置信息，执行一条返回结果的命令
		/// </summary>
		/// <param name="commandText">命令文本</param>
		/// <param name="isolationLevel">数据隔离级别</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回DbRecordInstances
		/// </returns>
		public DbRecordInstances ExecuteDbRecordInstances(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments) {
			// This body always throws NotSupportedException; it is the one the named-argument and
			// isolation-level helpers call.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 执行一条返回结果的命令
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,通过索引获取其名称(参数名在前,值在后)</param>
		/// <returns>
		/// 返回DbRecordInstances
		/// </returns>
		public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string commandText, params object[] arguments) {
			// Always throws NotSupportedException; no helper in this class calls this overload.
			throw new NotSupportedException();
		}

		/// <summary>
		/// 执行一条返回结果的命令
		/// </summary>
		/// <param name="dbTransaction">参与数据交易的事务对象</param>
		/// <param name="commandText">命令文本</param>
		/// <param name="arguments">命令所需要的参数,Hashtable中的Key为命令执行所需参数的名称</param>
		/// <returns>
		/// 返回DbRecordInstances
		/// </returns>
		public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments) {
			// Always throws NotSupportedException.
			throw new NotSupportedException();
		}

		#endregion

		#region 事务、保存与架构

		// Like every member above, these bodies are meant to be replaced by the remote call; run
		// directly they throw NotSupportedException.

		public void CreateField(DbTransaction transaction, FieldInfo fieldInfo) {
			throw new NotSupportedException();
		}

		public void CreateField(FieldInfo fieldInfo) {
			throw new NotSupportedException();
		}

		public void CreateTable(DbTransaction transaction,TableInfo tableInfo) {
			throw new NotSupportedException();
		}

		public void CreateTable(TableInfo tableInfo) {
			throw new NotSupportedException();
		}

		public void DeleteField(DbTransaction transaction, FieldInfo fieldInfo) {
			throw new NotSupportedException();
		}

		public void DeleteField(FieldInfo fieldInfo) {
			throw new NotSupportedException();
		}

		public void DeleteTable(DbTransaction transaction, TableInfo tableInfo) {
			throw new NotSupportedException();
		}

		public void DeleteTable(TableInfo tableInfo) {
			throw new NotSupportedException();
		}

		public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments) {
			throw new NotSupportedException();
		}

		public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, params object[] arguments) {
			throw new NotSupportedException();
		}

		public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments) {
			throw new NotSupportedException();
		}

		public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, params object[] arguments) {
			throw new NotSupportedException();
		}

		public IList<string> GetDatabaseTables(string tableNameFilter) {
			throw new NotSupportedException();
		}

		public void Initialize(DbTransaction transaction, TableInfo tableInfo, bool deleteField) {
			throw new NotSupportedException();
		}

		public void Initialize(TableInfo tableInfo, bool deleteField) {
			throw new NotSupportedException();
		}

		public FieldCollection ReadFields(DbTransaction transaction,TableInfo tableInfo) {
			throw new NotSupportedException();
		}

		public FieldCollection ReadFields(TableInfo tableInfo) {
			throw new NotSupportedException();
		}

		public IList<TableInfo> ReadTables(DbTransaction transaction, bool readFields) {
			throw new NotSupportedException();
		}

		public IList<TableInfo> ReadTables(bool readFields) {
			throw new NotSupportedException();
		}

		public void RenameField(DbTransaction transaction, FieldInfo fieldInfo, string newName) {
			throw new NotSupportedException();
		}

		public void RenameField(FieldInfo fieldInfo, string newName) {
			throw new NotSupportedException();
		}

		public void RenameTable(DbTransaction transaction,TableInfo tableInfo, string newName) {
			throw new NotSupportedException();
		}

		public void RenameTable(TableInfo tableInfo, string newName) {
			throw new NotSupportedException();
		}

		public void SaveAndUpdate(DataTable dataTable, string tableName) {
			throw new NotSupportedException();
		}

		public void SaveAndUpdate(DataTable dataTable, string tableName, IsolationLevel isolationLevel) {
			throw new NotSupportedException();
		}

		public void SaveAndUpdate(DbTransaction dbTransaction, DataTable dataTable, string tableName) {
			throw new NotSupportedException();
		}

		public void SaveAndUpdate(DbTransaction dbTransaction, IList<KeyValuePair<string, DataTable>> tableInfos) {
			throw new NotSupportedException();
		}

		public void SaveAndUpdate(DbTransaction dbTransaction, UpdateCollection updates) {
			throw new NotSupportedException();
		}

		public void SaveAndUpdate(IList<KeyValuePair<string,DataTable>> tableInfos) {
			throw new NotSupportedException();
		}

		public void SaveAndUpdate(IList<KeyValuePair<string, DataTable>> tableInfos,IsolationLevel isolationLevel) {
			throw new NotSupportedException();
		}

		public void SaveAndUpdate(UpdateCollection updates) {
			throw new NotSupportedException();
		}

		public void SaveAndUpdate(UpdateCollection updates, IsolationLevel isolationLevel) {
			throw new NotSupportedException();
		}

		public void UpdateField(DbTransaction transaction, FieldInfo fieldInfo, FieldInfo newField) {
			throw new NotSupportedException();
		}

		public void UpdateField(FieldInfo fieldInfo, FieldInfo newField) {
			throw new NotSupportedException();
		}

		public void UpdateTable(DbTransaction transaction, TableInfo tableInfo, TableInfo newTable, bool deleteField) {
			throw new NotSupportedException();
		}

		public void UpdateTable(TableInfo tableInfo, TableInfo newTable, bool deleteField) {
			throw new NotSupportedException();
		}

		#endregion
	}
}
