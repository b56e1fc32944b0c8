/*
 * Serializable holder for one display name made of category, " | " and instance; for example, "A"
 * and "B" show as "A | B" through ToString.
 */
using System;
namespace PellaTra
{
    [Serializable]
    public class MatterTypeProperty
    {
        public MatterTypeProperty()
        {
        }

        public MatterTypeProperty(String category, String instance)
        {
            MatterTypeName = category + " | " + instance;
        }
        public String MatterTypeName { get; set; }

        public override string ToString()
        {
            return MatterTypeName;
        }

    }
}
