using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("VCIConfigurator.Tests")]
