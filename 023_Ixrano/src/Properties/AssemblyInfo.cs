using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("GuidedMethod.Tests")]
