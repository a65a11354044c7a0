using System.Reflection;

[assembly: AssemblyVersion("5.35.442.1")]
