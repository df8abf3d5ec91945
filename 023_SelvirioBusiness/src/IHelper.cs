/*
 * Shared helpers over ADO.NET data and SmartSource. They cover owner lookups, turning a row into
 * an IgnoreCaseHashtable, localized names, next order numbers, the current language and culture,
 * and a settable CanBufferSetting flag.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Data.Common;

using Furious.Common;
using Furious.Data;
using Selvirio.Business.Metadata;
using Furious.Authentication;

namespace Selvirio.Business
{
    public interface IHelper
    {
        /// <summary>
        /// Owner lookups come in pairs on the same DataTable and owner Guid: the Filter calls
        /// return a string built on fieldName, and the matching Owners calls return the rows as
        /// hashtables.
        /// </summary>
        string GetAvailableOwnerFilter(DataTable ownerTable, Guid ownerId, string fieldName);

        bool CanBufferSetting { get; set; }

        List<IgnoreCaseHashtable> GetAvailableOwners(DataTable ownerTable, Guid ownerId);

        string GetSupportOwnerFilter(DataTable ownerTable, Guid ownerId, string fieldName);

        List<IgnoreCaseHashtable> GetSupportOwners(DataTable ownerTable, Guid ownerId);

        IgnoreCaseHashtable GetHashtableByRow(DataRowView rowView); 
        
        IgnoreCaseHashtable GetHashtableByRow(DataRow row);

        /// <summary>
        /// Three overloads accept the same row as a DataRowView, a DataRow or an
        /// IgnoreCaseHashtable.
        /// </summary>
        string GetLocalName(DataRowView view);
        
        string GetLocalName(DataRow row);
        
        string GetLocalName(IgnoreCaseHashtable row);

        /// <summary>
        /// The table overloads drop filter and then orderField in turn; the SmartSource overloads
        /// further down take the field under the parameter name orderFiled.
        /// </summary>
        int GetNextOrder(DataTable table, string orderField, string filter);

        int GetNextOrder(DataTable table, string orderField);

        int GetNextOrder(DataTable table);

        Languages CurrentLanguages { get; }

        CultureInfo CurrentCultureInfo { get; }

        int GetNextOrder(SmartSource source, string orderFiled);

        int GetNextOrder(SmartSource source);
    }
}
