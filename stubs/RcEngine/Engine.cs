// Stand-in for the burn engine (RCEngineLib). Its drives are simulated: each is a folder under the
// folder that the environment setting RCENGINE_DRIVES names (default: RCEngine/Drives in the
// user's local application data, with two drives made on first use). The disc in a drive is the
// file disc.iso there; none means a blank disc, and an ejected disc is kept as ejected.iso. Tasks
// copy the bytes between discs and image files at a simulated 4 MB/s, raising their events on the
// thread that started them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace RCEngineLib
{
    public delegate void DriveEventHandler(DrivePx drive);
    public delegate void CheckMediaEventHandler(DrivePx drive, out bool cancel);
    public delegate void InsertMediaEventHandler(DrivePx drive, NeedMediaType mediaType, out bool cancel);
    public delegate void TaskEventHandler();
    public delegate void TaskErrorEventHandler(TaskErrorPx error);
    public delegate void TaskProgressEventHandler(TaskProgressPx progress);

    public enum ToolTaskType { RC_FormatTask }

    /// <summary>One engine per page: its drives, and media events on the thread that created it.</summary>
    public class EnginePx
    {
        private static int _engineCount;
        private readonly List<DrivePx> _drives = new List<DrivePx>();
        private readonly List<FileSystemWatcher> _watchers = new List<FileSystemWatcher>();
        private readonly SynchronizationContext _context;

        public event DriveEventHandler OnReading;
        public event DriveEventHandler OnNewMedia;
        public event DriveEventHandler OnNoMedia;

        public EnginePx()
        {
            Index = Interlocked.Increment(ref _engineCount);
            _context = SynchronizationContext.Current ?? new SynchronizationContext();
            string root = Environment.GetEnvironmentVariable("RCENGINE_DRIVES");
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RCEngine", "Drives");
            if (!Directory.Exists(root) || Directory.GetDirectories(root).Length == 0)
            {
                Directory.CreateDirectory(Path.Combine(root, "Drive 1"));
                Directory.CreateDirectory(Path.Combine(root, "Drive 2"));
            }
            string[] folders = Directory.GetDirectories(root);
            Array.Sort(folders, StringComparer.OrdinalIgnoreCase);
            foreach (string folder in folders)
            {
                DrivePx drive = new DrivePx(this, _drives.Count, folder);
                _drives.Add(drive);
                FileSystemWatcher watcher = new FileSystemWatcher(folder, DrivePx.DiscFileName);
                watcher.Created += delegate { Post(delegate { Raise(OnReading, drive); Raise(OnNewMedia, drive); }); };
                watcher.Changed += delegate { Post(delegate { Raise(OnNewMedia, drive); }); };
                watcher.Deleted += delegate { Post(delegate { Raise(OnNoMedia, drive); }); };
                watcher.Renamed += delegate (object sender, RenamedEventArgs e)
                {
                    bool inserted = string.Equals(e.Name, DrivePx.DiscFileName, StringComparison.OrdinalIgnoreCase);
                    Post(delegate { Raise(inserted ? OnNewMedia : OnNoMedia, drive); });
                };
                watcher.EnableRaisingEvents = true;
                _watchers.Add(watcher);
            }
        }

        /// <summary>Tells which engine holds a drive.</summary>
        public int Index { get; private set; }
        public IList<DrivePx> Drives { get { return _drives.AsReadOnly(); } }

        private void Post(SendOrPostCallback callback)
        {
            _context.Post(callback, null);
        }

        private static void Raise(DriveEventHandler handler, DrivePx drive)
        {
            if (handler != null)
                handler(drive);
        }
    }

    /// <summary>A simulated drive: a folder whose disc.iso is the disc in it.</summary>
    public class DrivePx
    {
        internal const string DiscFileName = "disc.iso";
        private const string EjectedFileName = "ejected.iso";
        private static readonly Dictionary<string, EnginePx> _holders = new Dictionary<string, EnginePx>(StringComparer.OrdinalIgnoreCase);
        private readonly EnginePx _engine;

        internal DrivePx(EnginePx engine, int index, string folder)
        {
            _engine = engine;
            this.index = index;
            Folder = folder;
        }

        public int index { get; private set; }
        public string Folder { get; private set; }
        public bool DVD9Recorder { get { return true; } }
        public bool DVDMinus9Recorder { get { return true; } }
        internal string DiscPath { get { return Path.Combine(Folder, DiscFileName); } }

        public DiscPx get_Disc(DiscInfoType infoType)
        {
            return new DiscPx(DiscPath);
        }

        public string GetDescription(int language)
        {
            return Path.GetFileName(Folder);
        }

        /// <summary>False while another engine holds the drive; lockedEngineIndex names it.</summary>
        public bool IsAvailable(out string lockedEngineIndex)
        {
            EnginePx holder = Holder;
            lockedEngineIndex = holder == null ? string.Empty : holder.Index.ToString();
            return holder == null || holder == _engine;
        }

        /// <summary>Opening the tray takes the disc out; closing it puts an ejected disc back.</summary>
        public void Eject(bool closeTray)
        {
            string ejected = Path.Combine(Folder, EjectedFileName);
            string from = closeTray ? ejected : DiscPath;
            string to = closeTray ? DiscPath : ejected;
            if (!File.Exists(from) || File.Exists(to) && closeTray)
                return;
            File.Delete(to);
            File.Move(from, to);
        }

        private EnginePx Holder
        {
            get { lock (_holders) { EnginePx holder; return _holders.TryGetValue(Folder, out holder) ? holder : null; } }
        }

        internal bool Lock(EnginePx engine)
        {
            lock (_holders)
            {
                EnginePx holder = Holder;
                if (holder != null && holder != engine)
                    return false;
                _holders[Folder] = engine;
                return true;
            }
        }

        internal void Unlock(EnginePx engine)
        {
            lock (_holders)
            {
                if (Holder == engine)
                    _holders.Remove(Folder);
            }
        }
    }

    /// <summary>What is known of the disc in a drive, read from its disc.iso.</summary>
    public class DiscPx
    {
        internal const long DVD5Bytes = 4700000000L;
        private const long DVD9Bytes = 8540000000L;

        internal DiscPx(string path)
        {
            FileInfo file = new FileInfo(path);
            VolumeLabel = string.Empty;
            WMPTitle = string.Empty;
            Valid = file.Exists;
            if (!Valid)
                return;
            Used = (file.Length + 2047) / 2048;
            DVD9 = file.Length > DVD5Bytes && file.Length <= DVD9Bytes;
            BD = file.Length > DVD9Bytes;
            PhysicalType = BD ? MediaPhysicalType.MediaPhysicalTypeBDR
                         : DVD9 ? MediaPhysicalType.MediaPhysicalTypeDVDPlusR : MediaPhysicalType.MediaPhysicalTypeDVDMinusR;
            LogicalType = MediaLogicalType.MediaLogicalTypeData;
            TrackCount = 1;
            VolumeLabel = ReadVolumeLabel(path);
        }

        public bool Valid { get; private set; }
        public MediaLogicalType LogicalType { get; private set; }
        public MediaPhysicalType PhysicalType { get; private set; }
        public bool DVD9 { get; private set; }
        public bool BD { get; private set; }
        public bool Protected { get { return false; } }
        /// <summary>Free sectors: the simulated discs are always closed.</summary>
        public long Free { get { return 0; } }
        /// <summary>Used sectors of 2048 bytes.</summary>
        public long Used { get; private set; }
        public string VolumeLabel { get; private set; }
        public string WMPTitle { get; private set; }
        public int TrackCount { get; private set; }

        public TrackPx get_Track(int track)
        {
            return new TrackPx(Used);
        }

        public void GetCDText(out string title, out string performer, out string comment)
        {
            title = performer = comment = string.Empty;
        }

        /// <summary>The volume identifier of an ISO 9660 primary volume descriptor, if any.</summary>
        internal static string ReadVolumeLabel(string path)
        {
            byte[] descriptor = new byte[2048];
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                if (stream.Length < 0x8000 + descriptor.Length)
                    return string.Empty;
                stream.Seek(0x8000, SeekOrigin.Begin);
                stream.Read(descriptor, 0, descriptor.Length);
            }
            if (descriptor[0] != 1 || Encoding.ASCII.GetString(descriptor, 1, 5) != "CD001")
                return string.Empty;
            return Encoding.ASCII.GetString(descriptor, 40, 32).Trim();
        }
    }

    /// <summary>The one data track of a simulated disc.</summary>
    public class TrackPx
    {
        internal TrackPx(long length)
        {
            Length = length;
            title = artist = string.Empty;
        }

        public TrackType TrackType { get { return TrackType.TrackTypeData; } }
        public long Length { get; private set; }
        public string title { get; private set; }
        public string artist { get; private set; }

        public void GetCDText(out string title, out string artist, out string comment)
        {
            title = artist = comment = string.Empty;
        }
    }

    public class TaskErrorPx
    {
        internal TaskErrorPx(ProjectResultType error, string senseText)
        {
            Error = error;
            SenseText = senseText;
        }

        public ProjectResultType Error { get; private set; }
        /// <summary>What went wrong, in words.</summary>
        public string SenseText { get; private set; }
    }

    public class TaskProgressPx
    {
        internal TaskProgressPx(ProgressPhaseType phase, long doneBytes, long totalBytes, double bytesPerSecond)
        {
            Phase = phase;
            DoneKB = doneBytes / 1024;
            TotalKB = totalBytes / 1024;
            Percent = totalBytes == 0 ? 100 : (int)(doneBytes * 100 / totalBytes);
            CurrentSpeed = bytesPerSecond / DiscTaskPx.OneXBytesPerSecond;
            TargetSpeed = (double)DiscTaskPx.BytesPerSecond / DiscTaskPx.OneXBytesPerSecond;
            TimeLeft = (int)((totalBytes - doneBytes) / DiscTaskPx.BytesPerSecond);
        }

        public ProgressPhaseType Phase { get; private set; }
        public int Percent { get; private set; }
        /// <summary>Seconds left.</summary>
        public int TimeLeft { get; private set; }
        /// <summary>Speeds as multiples of the 1x DVD rate.</summary>
        public double CurrentSpeed { get; private set; }
        public double TargetSpeed { get; private set; }
        public long DoneKB { get; private set; }
        public long TotalKB { get; private set; }
    }

    /// <summary>
    /// A task of the engine. Start checks the inputs and returns what is wrong; otherwise the work
    /// runs in the background and raises OnStart, OnInsertMedia while a disc is missing or a
    /// written disc is in the way, OnCheckMedia, OnProgress, then OnComplete, OnError or
    /// OnCancelled, then OnEnd, all on the thread that called Start.
    /// </summary>
    public abstract class DiscTaskPx
    {
        internal const int BytesPerSecond = 4 << 20;
        internal const int OneXBytesPerSecond = 1385000;
        private const int ChunkBytes = 256 * 1024;
        private readonly EnginePx _engine;
        private SynchronizationContext _context;
        private volatile bool _cancel;

        protected DiscTaskPx(EnginePx engine)
        {
            _engine = engine;
        }

        public event TaskEventHandler OnStart;
        public event CheckMediaEventHandler OnCheckMedia;
        public event InsertMediaEventHandler OnInsertMedia;
        public event TaskProgressEventHandler OnProgress;
        public event TaskEventHandler OnComplete;
        public event TaskErrorEventHandler OnError;
        public event TaskEventHandler OnCancelled;
        public event TaskEventHandler OnEnd;

        public DrivePx drive { get; set; }
        public StartDiscTaskType CurrentPhase { get; private set; }
        public DiscPx DiscAtStart { get; private set; }

        /// <summary>The drive whose disc is read, or null when an image file is read.</summary>
        protected abstract DrivePx SourceDisc { get; }
        /// <summary>The drive whose disc is written, or null when an image file is written.</summary>
        protected abstract DrivePx TargetDisc { get; }
        protected abstract string SourcePath { get; }
        protected abstract string TargetPath { get; }
        /// <summary>What StartDiscTaskDefault does.</summary>
        protected abstract StartDiscTaskType DefaultTaskType { get; }

        /// <summary>The task's own checks of its inputs, before any drive is locked.</summary>
        protected virtual ProjectResultType CheckInputs()
        {
            return ProjectResultType.SNPROJECT_RESULT_OK;
        }

        public ProjectResultType Start(StartDiscTaskType taskType)
        {
            if (drive == null || (SourceDisc == null && TargetDisc == null))
                return ProjectResultType.RC_DriveNotFound;
            ProjectResultType result = CheckInputs();
            if (result != ProjectResultType.SNPROJECT_RESULT_OK)
                return result;
            if (!LockDrives())
                return ProjectResultType.RC_DriveBusy;
            if (taskType == StartDiscTaskType.StartDiscTaskDefault)
                taskType = DefaultTaskType;
            _context = SynchronizationContext.Current ?? new SynchronizationContext();
            _cancel = false;
            DiscAtStart = drive.get_Disc(DiscInfoType.DiscInfoTypeCurrent);
            ThreadPool.QueueUserWorkItem(delegate { Run(taskType); });
            return ProjectResultType.SNPROJECT_RESULT_OK;
        }

        public void cancel()
        {
            _cancel = true;
        }

        private bool LockDrives()
        {
            foreach (DrivePx d in new DrivePx[] { SourceDisc, TargetDisc })
            {
                if (d != null && !d.Lock(_engine))
                {
                    UnlockDrives();
                    return false;
                }
            }
            return true;
        }

        private void UnlockDrives()
        {
            foreach (DrivePx d in new DrivePx[] { SourceDisc, TargetDisc })
            {
                if (d != null)
                    d.Unlock(_engine);
            }
        }

        private void Run(StartDiscTaskType taskType)
        {
            TaskErrorPx error = null;
            bool cancelled = false;
            bool write = (taskType & (StartDiscTaskType.startRecord | StartDiscTaskType.DiscTaskTypeImageCreate)) != 0;
            try
            {
                Post(delegate { if (OnStart != null) OnStart(); });
                cancelled = !WaitForMedia(write);
                if (!cancelled)
                {
                    bool cancelCheck = false;
                    Send(delegate { if (OnCheckMedia != null) OnCheckMedia(SourceDisc ?? drive, out cancelCheck); });
                    cancelled = cancelCheck;
                }
                if (!cancelled && write)
                {
                    bool image = (taskType & StartDiscTaskType.DiscTaskTypeImageCreate) != 0;
                    CurrentPhase = image ? StartDiscTaskType.DiscTaskTypeImageCreate : StartDiscTaskType.startRecord;
                    cancelled = !Transfer(image ? ProgressPhaseType.ProgressPhaseImage : ProgressPhaseType.ProgressPhaseRecord, false);
                    if (cancelled)
                        File.Delete(TargetPath);
                }
                if (!cancelled && (taskType & StartDiscTaskType.startVerify) != 0)
                {
                    CurrentPhase = StartDiscTaskType.startVerify;
                    cancelled = !Transfer(ProgressPhaseType.ProgressPhaseVerify, true);
                }
            }
            catch (Exception e)
            {
                error = new TaskErrorPx(ProjectResultType.E_General, e.Message);
            }
            Post(delegate
            {
                if (error != null) { if (OnError != null) OnError(error); }
                else if (cancelled) { if (OnCancelled != null) OnCancelled(); }
                else if (OnComplete != null) OnComplete();
            });
            Post(delegate
            {
                UnlockDrives();
                if (OnEnd != null) OnEnd();
            });
        }

        /// <summary>
        /// Asks for a disc while the source drive is empty, and for a blank one while the disc to
        /// write still holds data (that disc is ejected first). False when the user cancels.
        /// </summary>
        private bool WaitForMedia(bool write)
        {
            while (SourceDisc != null && !File.Exists(SourceDisc.DiscPath))
            {
                if (AskForMedia(SourceDisc, 0))
                    return false;
            }
            while (TargetDisc != null && File.Exists(TargetDisc.DiscPath) != !write)
            {
                if (write)
                    TargetDisc.Eject(false);
                NeedMediaType needed = new FileInfo(SourcePath).Length > DiscPx.DVD5Bytes
                    ? NeedMediaType.MediaNeededDVD9 | NeedMediaType.needMediaDVDDL : 0;
                if (AskForMedia(TargetDisc, write ? needed : 0))
                    return false;
            }
            return true;
        }

        private bool AskForMedia(DrivePx mediaDrive, NeedMediaType needed)
        {
            bool cancel = true;
            Send(delegate { if (OnInsertMedia != null) OnInsertMedia(mediaDrive, needed, out cancel); });
            return cancel;
        }

        /// <summary>Copies the source to the target, or compares them; false when cancelled.</summary>
        private bool Transfer(ProgressPhaseType phase, bool compare)
        {
            byte[] source = new byte[ChunkBytes];
            byte[] target = new byte[ChunkBytes];
            string targetDirectory = Path.GetDirectoryName(Path.GetFullPath(TargetPath));
            if (!compare)
                Directory.CreateDirectory(targetDirectory);
            using (FileStream input = File.OpenRead(SourcePath))
            using (FileStream output = compare ? File.OpenRead(TargetPath) : new FileStream(TargetPath, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                long total = input.Length;
                long done = 0;
                Stopwatch watch = Stopwatch.StartNew();
                Post(delegate { if (OnProgress != null) OnProgress(new TaskProgressPx(phase, 0, total, 0)); });
                int read;
                while ((read = input.Read(source, 0, ChunkBytes)) > 0)
                {
                    if (_cancel)
                        return false;
                    if (!compare)
                        output.Write(source, 0, read);
                    else if (output.Read(target, 0, ChunkBytes) != read || !Same(source, target, read))
                        throw new IOException(string.Format("The data differs from the source after byte {0}.", done));
                    done += read;
                    int due = (int)(done * 1000 / BytesPerSecond - watch.ElapsedMilliseconds);
                    if (due > 0)
                        Thread.Sleep(due);
                    TaskProgressPx progress = new TaskProgressPx(phase, done, total, done * 1000.0 / Math.Max(1, watch.ElapsedMilliseconds));
                    Post(delegate { if (OnProgress != null) OnProgress(progress); });
                }
                if (compare && output.Length != total)
                    throw new IOException("The disc is not the same size as its source.");
            }
            return true;
        }

        private static bool Same(byte[] a, byte[] b, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        private void Post(SendOrPostCallback callback)
        {
            _context.Post(callback, null);
        }

        private void Send(SendOrPostCallback callback)
        {
            _context.Send(callback, null);
        }
    }

    /// <summary>A task that writes a disc.</summary>
    public abstract class RecordDiscTaskPx : DiscTaskPx
    {
        protected RecordDiscTaskPx(EnginePx engine) : base(engine)
        {
        }

        public bool EnableBDVerifyNotRequired { get; set; }
        public bool CanVerify { get { return true; } }
        protected override DrivePx TargetDisc { get { return drive; } }
        protected override string TargetPath { get { return drive.DiscPath; } }
        protected override StartDiscTaskType DefaultTaskType { get { return StartDiscTaskType.startRecord; } }
    }

    /// <summary>Copies the disc in SourceDrive to the disc in drive.</summary>
    public class DirectDiscCopyTaskPx : RecordDiscTaskPx
    {
        public DirectDiscCopyTaskPx(EnginePx engine) : base(engine)
        {
        }

        public DrivePx SourceDrive { get; set; }
        protected override DrivePx SourceDisc { get { return SourceDrive; } }
        protected override string SourcePath { get { return SourceDrive.DiscPath; } }

        protected override ProjectResultType CheckInputs()
        {
            return SourceDrive == null ? ProjectResultType.RC_DriveNotFound : ProjectResultType.SNPROJECT_RESULT_OK;
        }
    }

    /// <summary>Writes the image file ImageFilePath to the disc in drive.</summary>
    public class RecordImageTaskPx : RecordDiscTaskPx
    {
        private const long CDBytes = 900L * 1024 * 1024;

        public RecordImageTaskPx(EnginePx engine) : base(engine)
        {
        }

        public string ImageFilePath { get; set; }
        /// <summary>Images of other programs (.c2d, .bin, .cue) are not supported here.</summary>
        public bool IsDragonInstalled { get { return false; } }
        /// <summary>The simulated recorder always closes the disc.</summary>
        public bool Finalized { get { return true; } }
        public bool ImageDVD9 { get { return File.Exists(ImageFilePath) && new FileInfo(ImageFilePath).Length > DiscPx.DVD5Bytes; } }

        /// <summary>
        /// A .gi image is the engine's own copy of a disc and has the logical type of that disc.
        /// Another image is an ISO 9660 interchange image: CD-ROM up to CD size, else DVD-ROM.
        /// </summary>
        public MediaLogicalType ImageLogicalType
        {
            get
            {
                if (!File.Exists(ImageFilePath))
                    return MediaLogicalType.MediaLogicalTypeData;
                if (string.Equals(Path.GetExtension(ImageFilePath), ".gi", StringComparison.OrdinalIgnoreCase))
                    return new DiscPx(ImageFilePath).LogicalType;
                return new FileInfo(ImageFilePath).Length <= CDBytes ? MediaLogicalType.InterchangeCDROM : MediaLogicalType.UDTEDVDROMImage;
            }
        }

        protected override DrivePx SourceDisc { get { return null; } }
        protected override string SourcePath { get { return ImageFilePath; } }

        protected override ProjectResultType CheckInputs()
        {
            if (string.IsNullOrEmpty(ImageFilePath))
                return ProjectResultType.RC_NoImageSelected;
            return File.Exists(ImageFilePath) ? ProjectResultType.SNPROJECT_RESULT_OK : ProjectResultType.RC_NotValidImageFile;
        }
    }

    /// <summary>Saves the disc in drive as the image file ImageFilePath.</summary>
    public class CreateImageTaskPx : DiscTaskPx
    {
        public CreateImageTaskPx(EnginePx engine) : base(engine)
        {
        }

        public string ImageFilePath { get; set; }
        /// <summary>The size of the disc to save, in KB.</summary>
        public long NeededKB { get { return drive == null ? 0 : drive.get_Disc(DiscInfoType.DiscInfoTypeCurrent).Used * 2; } }
        protected override DrivePx SourceDisc { get { return drive; } }
        protected override DrivePx TargetDisc { get { return null; } }
        protected override string SourcePath { get { return drive.DiscPath; } }
        protected override string TargetPath { get { return ImageFilePath; } }
        protected override StartDiscTaskType DefaultTaskType { get { return StartDiscTaskType.DiscTaskTypeImageCreate; } }

        protected override ProjectResultType CheckInputs()
        {
            if (string.IsNullOrEmpty(ImageFilePath))
                return ProjectResultType.RC_NoImageSelected;
            string folder = Path.GetDirectoryName(Path.GetFullPath(ImageFilePath));
            if (!Directory.Exists(folder))
                return ProjectResultType.RC_NotValidImageFile;
            long freeKB = new DriveInfo(Path.GetPathRoot(folder)).AvailableFreeSpace / 1024;
            return freeKB < NeededKB ? ProjectResultType.RC_CreateImage_NotEnoughSpace : ProjectResultType.SNPROJECT_RESULT_OK;
        }
    }
}
