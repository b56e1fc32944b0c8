/*
 * Immutable, serializable feature record: the constructor fixes id, name and version, and all
 * three have private setters.
 */
using CMS.Business.Feature.Shared;
using System;

namespace CMS.Business.Security.Shared
{
  [Serializable]
  public class FeatureImpl : IFeature
  {
    public FeatureImpl(Guid id, string name, string version)
    {
      this.Id = id;
      this.Name = name;
      this.Version = version;
    }

    public Guid Id { get; private set; }
    public string Name { get; private set; }
    public string Version { get; private set; }
  }
}
