/*
 * Holds a SQL statement with its base filter and base ordering as three free-text parts. The parts
 * are not checked or combined here. The designer converter is named by an assembly-qualified
 * string, so it is resolved only when requested.
 */
using System;
using System.ComponentModel;

namespace Furious.Data
{
    [TypeConverter("Furious.Design.SqlScriptConverter,Furious.Design, Version=1.0.0.0, Culture=neutral, PublicKeyToken=9ca8c7d650ff05e7")]
    public class SqlScript
    {
        public string Script { get; set; }

        public string WhereBase { get; set; }

        public string OrderBase { get; set; }

        public SqlScript()
        { }

        public SqlScript(string script, string whereBase, string orderBase)
        { 
            Script = script;
            WhereBase = whereBase;
            OrderBase = orderBase;
        }
    }
}
