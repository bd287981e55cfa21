/*
 * Attribute that tags a property with a path string, at most once per property, and is inherited
 * by overrides.
 */
using System;

namespace VnaApplication.ViewModel.Common
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class VnaStatePropertyAttribute : Attribute
    {
        public VnaStatePropertyAttribute(string path)
        {
            Path = path;
        }

        /// <summary>
        /// Set only by the constructor, exactly as passed in.
        /// </summary>
        public string Path { get; private set; }
    }
}
