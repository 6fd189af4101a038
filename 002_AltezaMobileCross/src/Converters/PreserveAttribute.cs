using System;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Tells the linker to keep the marked type's members, which only bindings reach.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }

        public bool Conditional { get; set; }
    }
}
