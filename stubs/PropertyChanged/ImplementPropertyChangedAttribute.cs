// Stand-in for the old PropertyChanged.Fody attribute, which the served PropertyChanged.Fody no
// longer has. It marks a class only; the pages it marks are bindable objects already.
using System;

namespace PropertyChanged
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ImplementPropertyChangedAttribute : Attribute
    {
    }
}
