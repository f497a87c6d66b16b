using System.Runtime.CompilerServices;

// The tests read the internal frame helpers (Common, MelsecCommon).
[assembly: InternalsVisibleTo("AutoScale.Tests")]
