/*
 * Base contract for stored entities: validation, a primary key and an update time.
 */
using System;
using UtilsLite;

namespace QuanoLin.Mobile.Entities
{
    public interface IEntity : IValidatable
    {
        object PrimaryKey { get; }

        DateTime LastUpdate { get; set; }        
    }
}
