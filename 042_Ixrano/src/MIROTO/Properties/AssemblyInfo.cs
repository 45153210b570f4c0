using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Start.Tests")]
