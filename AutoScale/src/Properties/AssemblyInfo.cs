using System.Runtime.CompilerServices;

// The tests drive the program's internal classes (e.g. the ElmeRen line's Scale) as the program joins them.
[assembly: InternalsVisibleTo("AutoScale.Tests")]
