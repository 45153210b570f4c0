using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Scomm.Tests")]
