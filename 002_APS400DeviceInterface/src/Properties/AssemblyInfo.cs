using System.Runtime.CompilerServices;

// PacketAsimp is internal; the tests build its frames directly.
[assembly: InternalsVisibleTo("APS.Tests")]
