using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Circuit.Tests")]
