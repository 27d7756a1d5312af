using System.Reflection;

[assembly: AssemblyTitle("IdentImage")]
[assembly: AssemblyVersion("1.0.0.0")]
