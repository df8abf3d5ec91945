/*
 * Registers a fixed set of business types with the shared CompactFormatter and attaches dictionary
 * surrogates to its selector, through a single lazily created instance. Callers reach it through
 * Instance and call CreateSerializationTypes, which registers the compact types first and then the
 * surrogates. The isCreate flag makes every later call return without registering anything again.
 */
using System;
using System.Collections.Generic;
using System.Collections;
// Required usings
using AsGoodAsItGets.System.Runtime.Serialization;
using AsGoodAsItGets.System.Runtime.Serialization.Surrogates.Binary;
using Furious.Authentication;
using Furious;

namespace Selvirio.AsGoodAsItGets
{
	public class SerializationTypeBuilder
	{
		/// <summary>
		/// Once true, CreateSerializationTypes skips both registration steps.
		/// </summary>
		private bool isCreate;

		/// <summary>
		/// Being public, this field can be read or replaced by outside code, and Instance then
		/// returns whatever it holds.
		/// </summary>
		public static SerializationTypeBuilder _instance;
		private SerializationTypeBuilder()
		{
		}

		/// <summary>
		/// Creates the instance on first access and returns that same object on every later access.
		/// </summary>
		public static SerializationTypeBuilder Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new SerializationTypeBuilder();
				}
				return _instance;
			}
		}

		public void CreateSerializationTypes()
		{
			if (isCreate)
			{
				return;
			}

			// The flag is set before registering, so even if a registration call throws, later
			// calls still return early.
			isCreate = true;
			RegisterTypes();
			RegisterSurrogateTypes();
		}

		private void RegisterTypes()
		{
			var formatter = CompactFormatter.Instance;

			formatter.CompactTypes.Add(typeof(Selvirio.Business.FuncationalGroupInfo)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.Terminals.ScmBillSetting)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.OperationResponse)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.CommitRequest)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.Metadata.CustomQuerySetting)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.PrintService.RemotePrintSetting)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.PrintService.QueryMapping)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.RecordInfo)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.PrintService.SimpleTemplateInfo)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.ErpAccountInfo)); 
			// The IList interface and the concrete List of ErpAccountInfo are added as two
			// separate entries.
			formatter.CompactTypes.Add(typeof(System.Collections.Generic.IList<Selvirio.Business.ErpAccountInfo>)); 
			formatter.CompactTypes.Add(typeof(System.Collections.Generic.List<Selvirio.Business.ErpAccountInfo>)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.Metadata.Source)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.Metadata.Metadata)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.Metadata.JoinRelation)); 
			formatter.CompactTypes.Add(typeof(Selvirio.Business.Metadata.Column)); 
		}

		private void RegisterSurrogateTypes()
		{
			var formatter = CompactFormatter.Instance;

			// Each surrogate is added under the formatter's own Context, and its generic key and
			// value arguments match the registered dictionary's element types.
			formatter.Selector.AddSurrogate(typeof(System.Collections.Generic.Dictionary<Selvirio.Business.Terminals.BufferColumn,Selvirio.Business.Metadata.Column>), formatter.Context, new DictionarySerializationSurrogate<Selvirio.Business.Terminals.BufferColumn,Selvirio.Business.Metadata.Column>()); 
			// The IgnoreCaseDictionary of ColumnInfo is handled by a surrogate whose keys are
			// typed as string.
			formatter.Selector.AddSurrogate(typeof(Furious.Common.IgnoreCaseDictionary<Selvirio.Business.Terminals.ColumnInfo>), formatter.Context, new DictionarySerializationSurrogate<System.String,Selvirio.Business.Terminals.ColumnInfo>()); 
			formatter.Selector.AddSurrogate(typeof(System.Collections.Generic.Dictionary<System.Guid,Furious.Authentication.Passport>), formatter.Context, new DictionarySerializationSurrogate<System.Guid,Furious.Authentication.Passport>()); 
		}
	}
}
