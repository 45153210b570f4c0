using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Smapi.Tests")]
