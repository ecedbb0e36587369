// Stand-in for Windows' diskpart.exe in the start directory: the disk test only reads its file
// version (6 or later: diskpart formats the partition itself). stubs/bin/diskpart does the work.
[assembly: System.Reflection.AssemblyFileVersion("6.1.7601.0")]
[assembly: System.Reflection.AssemblyVersion("6.1.7601.0")]

class Diskpart
{
    static int Main()
    {
        return 1;
    }
}
