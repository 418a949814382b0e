// Stand-in for the programs the Updater starts: appends "<own file name>\t<arguments>" to started.txt beside it, then exits.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

static class ModuleProgram
{
    static void Main(string[] args)
    {
        string self = Assembly.GetEntryAssembly().Location;
        byte[] line = Encoding.UTF8.GetBytes(Path.GetFileName(self) + "\t" + string.Join("\t", args) + Environment.NewLine);
        using (var log = new FileStream(Path.Combine(Path.GetDirectoryName(self), "started.txt"), FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
        {
            // A record lock (fcntl under Mono) keeps programs started together from writing over each other.
            for (int i = 0; ; i++)
            {
                try { log.Lock(0, 1); break; }
                catch (IOException) when (i < 100) { Thread.Sleep(50); }
            }
            log.Seek(0, SeekOrigin.End);
            log.Write(line, 0, line.Length);
            log.Flush(); // written before the lock is let go, or the next program writes at the same end
            log.Unlock(0, 1);
        }
    }
}
