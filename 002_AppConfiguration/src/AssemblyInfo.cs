using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("AppConfiguration.Tests")]
