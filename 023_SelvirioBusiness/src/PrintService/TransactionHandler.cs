/*
 * Internal callback that takes a DbTransaction and returns nothing; it can only be used inside
 * this assembly.
 */
using System.Data.Common;

namespace Selvirio.Business.PrintService
{
    internal delegate void TransactionHandler(DbTransaction transaction);
}
