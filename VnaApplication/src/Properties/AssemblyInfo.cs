using System.Reflection;

// About and the splash screen show the first three parts of the version.
[assembly: AssemblyTitle("VnaApplication")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
