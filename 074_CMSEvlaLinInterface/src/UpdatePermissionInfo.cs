/*
 * Serializable request naming a source object descriptor, an integer action code and a security
 * entity Guid.
 */
using System;

using CMS.Business.DataDriven;

namespace CMS.EvlaLin.Interface
{
    [Serializable]
    public class UpdatePermissionInfo
    {
        public IDDInfoDescriptor SourceObject;
        public int Action;
        public Guid SecurityEntity;
    }
}
