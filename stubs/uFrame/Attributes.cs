// Stand-in for uFrame 1.x inspector attributes (UFGroup, UFToggleGroup): uFrame.Serialization, and the same names in the global namespace.
using System;

namespace uFrame.Serialization
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class UFGroupAttribute : Attribute
    {
        public UFGroupAttribute(string name) { Name = name; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class UFToggleGroupAttribute : Attribute
    {
        public UFToggleGroupAttribute(string name) { Name = name; }
        public string Name { get; set; }
    }
}

// Some generated files use the attributes without importing uFrame.Serialization; names in the
// global namespace are found first, so they never clash with the imported ones.
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class UFGroupAttribute : uFrame.Serialization.UFGroupAttribute
{
    public UFGroupAttribute(string name) : base(name) { }
}

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class UFToggleGroupAttribute : uFrame.Serialization.UFToggleGroupAttribute
{
    public UFToggleGroupAttribute(string name) : base(name) { }
}
