/*
 * Implements ICustomQueryService by creating a new CustomQuerySettingBuilder on each call and
 * returning the setting it builds for the given function id and account number.
 */
using System;
using Selvirio.Business.Metadata;

namespace Selvirio.Business
{
    public class CustomQueryService : ICustomQueryService
    {
        public CustomQuerySetting GetCustomQuerySetting(Guid functionalId, string accountNumber)
        {
            var customQuerySettingBuilder = new CustomQuerySettingBuilder();
            return customQuerySettingBuilder.CreateSetting(functionalId, accountNumber);
        }
    }
}
