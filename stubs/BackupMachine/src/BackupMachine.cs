// Stand-in for BackupMachine.exe, the imaging engine (a host program, not part of this repo) that the
// kernel's BackupClass starts. It reads the request BackupClass writes under
// HKLM\SOFTWARE\alririo\Empowering Technology 3.0\eRecovery\BackupMachine, does it on the stand-in
// machine folder ($WINHOST_ROOT) and writes back the callback values and ReturnCode that BackupClass polls.
//
// Files in ImagePath (all flat: BurnUBKClass burns only the files directly in IMAGES):
//   <ImageName>.idx       one line per backup point, oldest (the full one) first:
//                         id, F|I, Unix time, bytes, first part, part count, name (tab separated)
//   <ImageName>_<id>.lst  every source file at that point: write ticks, size, relative path
//   <ImageName>.<nnn>     the zip of the point's files (all for F, the changed ones for I), cut into parts of
//                         SplitSize MB; parts are numbered on across points, so the last three digits order them
//   LastBackupTime.ini    [Backup] LastBackup=<Unix seconds of the newest point>, read by the menu plug-in
// ReturnCode: 1 while a backup runs, 0 done, 2 bad request, 3 source partition missing, 4 I/O failure.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using Microsoft.Win32;

namespace BackupMachine {
    class BackupPoint {
        public int nId;
        public string szType;
        public long nTime;
        public long nBytes;
        public int nFirstPart;
        public int nParts;
        public string szName;
    }

    static class Program {
        #region Property
        private const string BACKUP_MACHINE_REGISTRY = "SOFTWARE\\alririo\\Empowering Technology 3.0\\eRecovery\\BackupMachine";
        private const int RC_DONE = 0, RC_RUNNING = 1, RC_BAD_REQUEST = 2, RC_NO_SOURCE = 3, RC_IO_FAIL = 4;
        // Left out of an image, as BackupClass leaves them out of its size estimate.
        private static readonly string[] SkipRootItems = { "pagefile.sys", "hiberfil.sys", "System Volume Information",
            "$Recycle.Bin", "RECYCLER", "Recycled", "erData" };
        private static DateTime dtStart = DateTime.UtcNow;
        private static DateTime dtLastReport = DateTime.MinValue;
        #endregion

        static int Main() {
            int nReturnCode;
            try {
                switch (GetInt("FunctionID")) {
                    case 1: nReturnCode = DoBackup(); break;
                    case 2: nReturnCode = RenamePoint(); break;
                    case 3: nReturnCode = DeletePoint(); break;
                    case 4: nReturnCode = ListPoints(); break;
                    default: nReturnCode = RC_BAD_REQUEST; break;
                }
            } catch (Exception ex) {
                Console.Error.WriteLine(ex);
                nReturnCode = RC_IO_FAIL;
            }
            SetValues("ReturnCode", nReturnCode);
            return nReturnCode;
        }

        #region Functions
        private static int DoBackup() {
            string szImagePath = ImagePath(), szImageName = ImageName();
            string szRoot = Environment.GetEnvironmentVariable("WINHOST_ROOT");
            string szSource = szRoot + "/Harddisk" + GetInt("TargetDisk") + "/Partition" + GetInt("TargetPartition");
            if (szImagePath == "") return RC_BAD_REQUEST;
            if (string.IsNullOrEmpty(szRoot) || !Directory.Exists(szSource)) return RC_NO_SOURCE;
            SetValues("ReturnCode", RC_RUNNING, "CallBackProgress", 0);

            Directory.CreateDirectory(szImagePath);
            List<BackupPoint> Points = ReadIndex(szImagePath, szImageName);
            // A full backup starts a new chain; an incremental one without a chain to build on is a full one.
            if (GetInt("Type") != 2) {
                RemovePoints(szImagePath, szImageName, Points, 0);
            }
            BackupPoint Last = Points.Count > 0 ? Points[Points.Count - 1] : null;
            var Previous = new Dictionary<string, string>();
            if (Last != null) {
                foreach (string szLine in File.ReadAllLines(ListFile(szImagePath, szImageName, Last.nId))) {
                    string[] Fields = szLine.Split(new[] { '\t' }, 3);
                    Previous[Fields[2]] = Fields[0] + "\t" + Fields[1];
                }
            }

            var Files = new SortedDictionary<string, FileInfo>(StringComparer.Ordinal);
            CollectFiles(new DirectoryInfo(szSource), "", Files);
            var Manifest = new List<string>();
            var Changed = new List<string>();
            long nTotal = 0;
            foreach (var Item in Files) {
                string szStamp = Item.Value.LastWriteTimeUtc.Ticks + "\t" + Item.Value.Length;
                Manifest.Add(szStamp + "\t" + Item.Key);
                string szOld;
                if (!Previous.TryGetValue(Item.Key, out szOld) || szOld != szStamp) {
                    Changed.Add(Item.Key);
                    nTotal += Item.Value.Length;
                }
            }

            BackupPoint Point = new BackupPoint();
            Point.nId = Last == null ? 1 : Last.nId + 1;
            Point.szType = Last == null ? "F" : "I";
            Point.nFirstPart = Last == null ? 1 : Last.nFirstPart + Last.nParts;
            Point.szName = GetString("BackupPointName", "");
            long nDone = 0;
            byte[] Buffer = new byte[65536];
            using (SplitStream Parts = new SplitStream(szImagePath + "\\" + szImageName + ".", Point.nFirstPart,
                Convert.ToInt64(GetValue("SplitSize", 0)) * 1048576)) {
                using (ZipArchive Zip = new ZipArchive(Parts, ZipArchiveMode.Create, true)) {
                    foreach (string szRelative in Changed) {
                        FileInfo Source = Files[szRelative];
                        ZipArchiveEntry Entry = Zip.CreateEntry(szRelative, CompressionLevel.Optimal);
                        if (Source.LastWriteTime.Year >= 1980) Entry.LastWriteTime = Source.LastWriteTime;
                        using (Stream In = Source.OpenRead(), Out = Entry.Open()) {
                            int nRead;
                            while ((nRead = In.Read(Buffer, 0, Buffer.Length)) > 0) {
                                Out.Write(Buffer, 0, nRead);
                                nDone += nRead;
                                ReportProgress(nDone, nTotal, false);
                            }
                        }
                    }
                }
                Point.nParts = Parts.nParts;
                Point.nBytes = Parts.nTotal;
            }
            File.WriteAllLines(ListFile(szImagePath, szImageName, Point.nId), Manifest);
            Point.nTime = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            Points.Add(Point);
            WriteIndex(szImagePath, szImageName, Points);
            ReportProgress(nTotal, nTotal, true);
            return RC_DONE;
        }

        private static int RenamePoint() {
            List<BackupPoint> Points = ReadIndex(ImagePath(), ImageName());
            int nIndex = GetInt("RenamePointIndex");
            if (nIndex < 0 || nIndex >= Points.Count) return RC_BAD_REQUEST;
            Points[nIndex].szName = GetString("RenamePointName", "");
            WriteIndex(ImagePath(), ImageName(), Points);
            return RC_DONE;
        }

        private static int DeletePoint() {
            List<BackupPoint> Points = ReadIndex(ImagePath(), ImageName());
            int nIndex = GetInt("DeletePointIndex");
            if (nIndex < 0 || nIndex >= Points.Count) return RC_BAD_REQUEST;
            // The later points are increments on top of this one, so they go with it.
            RemovePoints(ImagePath(), ImageName(), Points, nIndex);
            WriteIndex(ImagePath(), ImageName(), Points);
            SetValues("CallBackDeleteStatus", 1);
            return RC_DONE;
        }

        private static int ListPoints() {
            List<BackupPoint> Points = ReadIndex(ImagePath(), ImageName());
            for (int i = 0; i < Points.Count; i++) {
                string szTime = DateTimeOffset.FromUnixTimeSeconds(Points[i].nTime).LocalDateTime
                    .ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                // Size in MiB, rounded up: the UI shows it divided by 1024 as GB.
                SetValues(i.ToString(), "Name", Points[i].szName, "Time", szTime,
                    "Size", (int)((Points[i].nBytes + 1048575) / 1048576));
            }
            return RC_DONE;
        }
        #endregion

        #region Image files
        private static string ListFile(string szImagePath, string szImageName, int nId) {
            return szImagePath + "\\" + szImageName + "_" + nId.ToString("000") + ".lst";
        }

        private static List<BackupPoint> ReadIndex(string szImagePath, string szImageName) {
            var Points = new List<BackupPoint>();
            string szIndex = szImagePath + "\\" + szImageName + ".idx";
            if (!File.Exists(szIndex)) return Points;
            foreach (string szLine in File.ReadAllLines(szIndex)) {
                string[] Fields = szLine.Split(new[] { '\t' }, 7);
                if (Fields.Length < 7) continue;
                Points.Add(new BackupPoint { nId = int.Parse(Fields[0]), szType = Fields[1], nTime = long.Parse(Fields[2]),
                    nBytes = long.Parse(Fields[3]), nFirstPart = int.Parse(Fields[4]), nParts = int.Parse(Fields[5]), szName = Fields[6] });
            }
            return Points;
        }

        private static void WriteIndex(string szImagePath, string szImageName, List<BackupPoint> Points) {
            string szIndex = szImagePath + "\\" + szImageName + ".idx";
            string szLastBackup = szImagePath + "\\LastBackupTime.ini";
            if (Points.Count == 0) {
                File.Delete(szIndex);
                File.Delete(szLastBackup);
                return;
            }
            var Lines = new List<string>();
            foreach (BackupPoint P in Points) {
                Lines.Add(string.Join("\t", P.nId, P.szType, P.nTime, P.nBytes, P.nFirstPart, P.nParts,
                    P.szName.Replace("\t", " ").Replace("\r", " ").Replace("\n", " ")));
            }
            File.WriteAllLines(szIndex, Lines);
            File.WriteAllText(szLastBackup, "[Backup]\r\nLastBackup=" + Points[Points.Count - 1].nTime + "\r\n");
        }

        private static void RemovePoints(string szImagePath, string szImageName, List<BackupPoint> Points, int nFrom) {
            for (int i = Points.Count - 1; i >= nFrom; i--) {
                for (int nPart = Points[i].nFirstPart; nPart < Points[i].nFirstPart + Points[i].nParts; nPart++) {
                    File.Delete(szImagePath + "\\" + szImageName + "." + nPart.ToString("000"));
                }
                File.Delete(ListFile(szImagePath, szImageName, Points[i].nId));
                Points.RemoveAt(i);
            }
        }

        /// <summary>
        /// Collects the partition's files under their '/'-separated relative paths. Links are not followed.
        /// </summary>
        private static void CollectFiles(DirectoryInfo Dir, string szRelative, SortedDictionary<string, FileInfo> Files) {
            foreach (FileSystemInfo Item in Dir.GetFileSystemInfos()) {
                if ((Item.Attributes & FileAttributes.ReparsePoint) != 0) continue;
                if (szRelative == "" && Array.Exists(SkipRootItems, s => string.Equals(s, Item.Name, StringComparison.OrdinalIgnoreCase))) continue;
                if (Item is DirectoryInfo) {
                    CollectFiles((DirectoryInfo)Item, szRelative + Item.Name + "/", Files);
                } else {
                    Files[szRelative + Item.Name] = (FileInfo)Item;
                }
            }
        }

        /// <summary>
        /// Write-only stream that cuts what is written into files prefix + nnn of at most nPartSize bytes (0: one file).
        /// </summary>
        private class SplitStream : Stream {
            private readonly string szPrefix;
            private readonly long nPartSize;
            private int nNextPart;
            private long nInPart;
            private FileStream Current;
            public int nParts;
            public long nTotal;

            public SplitStream(string Prefix, int FirstPart, long PartSize) {
                szPrefix = Prefix;
                nNextPart = FirstPart;
                nPartSize = PartSize;
            }

            public override void Write(byte[] Data, int nOffset, int nCount) {
                while (nCount > 0) {
                    if (Current == null || (nPartSize > 0 && nInPart == nPartSize)) {
                        if (Current != null) Current.Dispose();
                        Current = new FileStream(szPrefix + (nNextPart++).ToString("000"), FileMode.Create);
                        nParts++;
                        nInPart = 0;
                    }
                    int n = nPartSize > 0 ? (int)Math.Min(nCount, nPartSize - nInPart) : nCount;
                    Current.Write(Data, nOffset, n);
                    nOffset += n;
                    nCount -= n;
                    nInPart += n;
                    nTotal += n;
                }
            }

            protected override void Dispose(bool bDisposing) {
                if (Current != null) Current.Dispose();
                Current = null;
                base.Dispose(bDisposing);
            }

            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { return nTotal; } }
            public override long Position { get { return nTotal; } set { throw new NotSupportedException(); } }
            public override void Flush() { if (Current != null) Current.Flush(); }
            public override int Read(byte[] Data, int nOffset, int nCount) { throw new NotSupportedException(); }
            public override long Seek(long nOffset, SeekOrigin Origin) { throw new NotSupportedException(); }
            public override void SetLength(long nValue) { throw new NotSupportedException(); }
        }
        #endregion

        #region Registry
        private static void ReportProgress(long nDone, long nTotal, bool bFinal) {
            if (!bFinal && (DateTime.UtcNow - dtLastReport).TotalMilliseconds < 500) return;
            dtLastReport = DateTime.UtcNow;
            int nElapsed = (int)(DateTime.UtcNow - dtStart).TotalSeconds;
            int nProgress = bFinal ? 100 : (int)Math.Min(99, nTotal == 0 ? 0 : nDone * 100 / nTotal);
            int nRemain = bFinal || nDone == 0 ? 0 : (int)(nElapsed * (nTotal - nDone) / nDone);
            SetValues("CallBackProgress", nProgress, "CallBackElapsedTime", nElapsed, "CallBackRemainTime", nRemain);
        }

        private static string ImagePath() { return GetString("ImagePath", "").TrimEnd('\\'); }
        private static string ImageName() { return GetString("ImageName", "erUBK30"); }
        private static int GetInt(string szName) { return Convert.ToInt32(GetValue(szName, 0)); }
        private static string GetString(string szName, string szDefault) { return Convert.ToString(GetValue(szName, szDefault)); }

        private static object GetValue(string szName, object Default) {
            using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(BACKUP_MACHINE_REGISTRY, false)) {
                return Key == null ? Default : Key.GetValue(szName, Default);
            }
        }

        /// <summary>
        /// Sets name/value pairs (int as DWord, string as String) on the key, or on its subkey when the first item
        /// stands alone before the pairs.
        /// </summary>
        private static void SetValues(params object[] Items) {
            string szKey = BACKUP_MACHINE_REGISTRY;
            int nFirst = 0;
            if (Items.Length % 2 == 1) {
                szKey += "\\" + Items[0];
                nFirst = 1;
            }
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(szKey)) {
                for (int i = nFirst; i < Items.Length; i += 2) {
                    Key.SetValue((string)Items[i], Items[i + 1],
                        Items[i + 1] is string ? RegistryValueKind.String : RegistryValueKind.DWord);
                }
            }
        }
        #endregion
    }
}
