using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ECUUI.Tests")]
