/*
 * Holds a SQL script with separate where and order fragments; naming the design-time converter by
 * string lets it live in another assembly without a compile-time reference.
 */
using System;
using System.ComponentModel;

namespace Selvirio.Data
{
    [TypeConverter("Selvirio.Design.SqlScriptConverter,Selvirio.Design")]
    public class SqlScript
    {
        public String Script { get; set; }

        public String WhereBase { get; set; }

        public String OrderBase { get; set; }

        public SqlScript()
        {
        }

        /// <summary>
        /// Leaves WhereBase and OrderBase null.
        /// </summary>
        public SqlScript(String script)
            : this(script, null, null)
        {
        }

        public SqlScript(String script, String whereBase, String orderBase)
        {
            Script = script;
            WhereBase = whereBase;
            OrderBase = orderBase;
        }
    }
}
