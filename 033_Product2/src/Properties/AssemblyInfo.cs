using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ProductComponent.Tests")]
