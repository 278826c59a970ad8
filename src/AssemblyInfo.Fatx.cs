// The tests build FATX tables, entries and partitions whose members are internal.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DarkSoulsIISaveEditor.Tests")]
