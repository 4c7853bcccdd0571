/*
 * Holds one account's next automatic-backup plan: an enabled flag, a timing record and an ordered
 * list of folder records that go to disk, plus an account ID and save directory that stay in
 * memory. Load and Save check the path, choose the multibyte or Unicode form, and give BinaryFile
 * a callback that streams the fields in a fixed order. The load side builds everything in locals
 * and commits only after every part is read. Every constructor runs CreateMember before Clear,
 * since Clear works on the list and timing object it allocates; Dispose clears and releases both
 * before the base.
 */
#define DEBUG
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Bratadex.TeltaNix.Enum;
using Bratadex.TeltaNix.Event;

namespace Bratadex.TeltaNix
{
    using Debug = System.Diagnostics.Debug;
  /// <summary>
  /// Each instance owns the list and timing object allocated by CreateMember. They are replaced
  /// only through the public setters and are released by Dispose.
  /// </summary>
  [Serializable]
  [TypeConverter(typeof (AutobackupNextScheduleConverter))]
  public class AutobackupNextSchedule : VelrinixData
  {
    /// <summary>
    /// Neither the save nor the load callbacks touch the account ID or the save directory. A loaded
    /// object therefore keeps whatever values its constructor, op_Assign or the setters gave it.
    /// </summary>
    private string m_strAccountId;
    private bool m_bAutoBackupFlag;
    private BackupTimingDateTime m_BackupTimingDateTime;
    /// <summary>
    /// Order matters here: op_Equality compares entries position by position, and the file stores
    /// the records in list order.
    /// </summary>
    private List<BackupFolderData> m_lstBackupFolderData;
    private string m_strSaveDirPath;

    /// <summary>
    /// The two base names differ only by the trailing U; ValidFileBase accepts either one, ignoring
    /// case.
    /// </summary>
    public static string FileBaseMultiBytes
    {
      get
      {
        return "VELRINIXAutobackupNextSchedule";
      }
    }

    public static string FileBaseUnicode
    {
      get
      {
        return "VELRINIXAutobackupNextScheduleU";
      }
    }
    
    /// <summary>
    /// Returns null only when construction throws OutOfMemoryException, which is logged first. Any
    /// other exception reaches the caller, so callers must handle both a null result and a thrown
    /// exception.
    /// </summary>
    public static AutobackupNextSchedule Create(string strAccountId, string strSaveDirPath)
    {
      AutobackupNextSchedule result = null;
      try
      {
        result = new AutobackupNextSchedule(strAccountId, strSaveDirPath);
      }
      catch (OutOfMemoryException ex)
      {
        // This call is compiled in because DEBUG is defined at the top of this file.
        Debug.WriteLine(ex);
        Bratadex.Utils.BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::Create", 9431, Bratadex.Utils.BaseError.GetErrorMessage((int)Bratadex.Utils.BaseError.Error.ALLOC), ex);
      }
      return result;
    }
    
    /// <summary>
    /// Compares case-insensitively against both base names. For example,
    /// "velrinixautobackupnextscheduleu" gives true, while the same text with any extra character
    /// gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ValidFileBase(string strFileBase)
    {
      if (string.Compare("VELRINIXAutobackupNextSchedule", strFileBase, true) == 0)
        return true; 
      return string.Compare("VELRINIXAutobackupNextScheduleU", strFileBase, true) == 0;
    }    
    
    /// <summary>
    /// Builds a fresh list and timing object, resets them, then copies every field from data, so
    /// data must not be null. If any step throws, bResult is still false and the finally block
    /// disposes the base before the exception propagates.
    /// </summary>
    public AutobackupNextSchedule(AutobackupNextSchedule data)
    {
      bool bResult = false;
      try
      {
        CreateMember();
        Clear();
        op_Assign(data);
        bResult = true;
      }
      finally
      {
        // This calls base.Dispose rather than this class's override, so ReleaseMembers is not run
        // on an object that failed part-way through construction.
        if (!bResult)
          base.Dispose(true);
      }
    }

    /// <summary>
    /// A null or empty account ID or save path leaves the empty string set by Clear in that field.
    /// Both branches below mark success, so only an exception from CreateMember or Clear triggers
    /// the finally cleanup.
    /// </summary>
    public AutobackupNextSchedule(string strAccontId, string strSaveDirPath)
    {
      bool bResult = false;
      try
      {
        CreateMember();
        Clear();
        if (!string.IsNullOrEmpty(strAccontId))
          m_strAccountId = strAccontId;
        if (string.IsNullOrEmpty(strSaveDirPath))
        {
          bResult = true;
        }
        else
        {
          m_strSaveDirPath = strSaveDirPath;
          bResult = true;
        }
      }
      finally
      {
        if (!bResult)
          base.Dispose(true);
      }
    }

    /// <summary>
    /// Leaves every field at the value Clear assigns.
    /// </summary>
    public AutobackupNextSchedule()
    {
      bool bResult = false;
      try
      {
        CreateMember();
        Clear();
        bResult = true;
      }
      finally
      {
        if (!bResult)
          base.Dispose(true);
      }
    }

    /// <summary>
    /// Clears first so the list is emptied and the timing record reset while both objects still
    /// exist, then hands them to DestroyMember.
    /// </summary>
    private void ReleaseMembers()
    {
      Clear();
      DestroyMember();
    }
    
	#region Operators
	/// <summary>
	/// Compares fields in a fixed order and returns false at the first difference. Strings use
	/// ordinal equality, and data must not be null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
    	public bool op_Equality(AutobackupNextSchedule data)
    	{
    		if (m_strAccountId != data.m_strAccountId)
    			return false;
    		if (m_bAutoBackupFlag != data.m_bAutoBackupFlag)
    			return false;
    		
    		// The lists must match in length and element by element at the same index. Two lists
    		// holding the same folders in a different order are therefore unequal.
    		int n=m_lstBackupFolderData.Count;
    		if (n != data.m_lstBackupFolderData.Count)
    			return false;
    		for (int i=0; i<n; ++i)
    		{
    			BackupFolderData lhs=m_lstBackupFolderData[i],rhs=data.m_lstBackupFolderData[i];
    			if (!lhs.op_Equality(rhs))
    				return false;
    		}
    		
    		if (!m_BackupTimingDateTime.op_Equality(data.m_BackupTimingDateTime))
    			return false;
    		if (m_strSaveDirPath != data.m_strSaveDirPath)
    			return false;
    		return true;
    	}
    	[return: MarshalAs(UnmanagedType.U1)]
    	public bool op_Inequality(AutobackupNextSchedule data)
    	{
    		return !op_Equality(data);
    	}
    
    	/// <summary>
    	/// Copies every field, including the account ID and save path that the file never stores.
    	/// Returns this so calls can be chained.
    	/// </summary>
    	public AutobackupNextSchedule op_Assign(AutobackupNextSchedule data)
    	{
    		m_strAccountId = data.m_strAccountId;
    		m_bAutoBackupFlag = data.m_bAutoBackupFlag;
    		m_BackupTimingDateTime.op_Assign(data.m_BackupTimingDateTime);
    		// The existing list is emptied and refilled rather than replaced. This object keeps
    		// its own list instance, and a reference obtained earlier from BackupFolderDataList
    		// sees the new contents.
    		m_lstBackupFolderData.Clear();
    		m_lstBackupFolderData.AddRange(data.m_lstBackupFolderData);
    		m_strSaveDirPath = data.m_strSaveDirPath;
    		return this;
    	}
    #endregion Operators
    
    #region Operations
    /// <summary>
    /// Resets in place rather than reallocating, so CreateMember must have run first; it disposes
    /// nothing.
    /// </summary>
    public void Clear()
    {
      m_strAccountId = string.Empty;
      m_bAutoBackupFlag = false;
      m_BackupTimingDateTime.Clear();
      m_lstBackupFolderData.Clear();
      m_strSaveDirPath = string.Empty;
    }
	
	/// <summary>
	/// Must run once before Clear or any other method that touches the list or the timing record.
	/// </summary>
	public void CreateMember()
	{
	  m_lstBackupFolderData = new List<BackupFolderData>();
	  m_BackupTimingDateTime = new BackupTimingDateTime();
	}

	/// <summary>
	/// Disposes the timing object and, when it implements IDisposable, the list. Either field may
	/// be null; a null field is skipped.
	/// </summary>
	public void DestroyMember()
	{
	  List<BackupFolderData> backupFolderDataList = m_lstBackupFolderData;
	  if (backupFolderDataList != null)
	  {
	    IDisposable disposable = backupFolderDataList as IDisposable;
	    if (disposable != null)
	      disposable.Dispose();
	  }
	  BackupTimingDateTime backupTimingDateTime = m_BackupTimingDateTime;
	  if (backupTimingDateTime == null)
	    return;
	  backupTimingDateTime.Dispose();
	}	
	#endregion Operations

    /// <summary>
    /// The scheduled instant as a boxed DateTime. A schedule that was never set (the Clear values,
    /// e.g. when no schedule file exists yet) or holds no valid date gives DateTime.MaxValue, so
    /// the caller's cast always succeeds and "now >= schedule" is false.
    /// </summary>
    public ValueType GetScheduleTime()
    {
      BackupTimingDateTime t = m_BackupTimingDateTime;
      try
      {
        // Seconds are always zero. Any field outside DateTime's valid range, such as month 13 or
        // day 31 in a 30-day month, makes this constructor throw and falls through to the catch.
        return new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Min, 0);
      }
      catch (ArgumentOutOfRangeException)
      {
        return DateTime.MaxValue;
      }
    }

    #region Load Save

    /// <summary>
    /// Checks the path, then lets BinaryFile open the file and call the File_OnLoad method that
    /// matches the encoding; nRC carries BinaryFile's code out on failure. A DatEncoding value
    /// other than SJIS or UTF8 matches no case and returns true without reading anything.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Load(string strFilePath, DatEncoding enumDatEncoding, ref int nRC)
    {
      if (string.IsNullOrEmpty(strFilePath))
      {
        nRC = 1001;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::Load", 9624, Bratadex.Utils.BaseError.GetErrorMessage(1001));
        return false;
      }
      // m_bLoading stays true for the whole callback and is cleared on both the failing and the
      // successful return.
      m_bLoading = true;
      Bratadex.File.BinaryFile binaryFile = new Bratadex.File.BinaryFile();
      switch (enumDatEncoding)
      {
        case DatEncoding.SJIS:
          Bratadex.File.Handler.File_OnLoadMultiBytes loadMultiBytesEventHandler = new Bratadex.File.Handler.File_OnLoadMultiBytes(File_OnLoadMultiBytes);
          if (!binaryFile.LoadMultiBytes(strFilePath, loadMultiBytesEventHandler, ref nRC))
          {
            m_bLoading = false;
            Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::Load", 9640, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
            return false;
          }
          break;
        case DatEncoding.UTF8:
          Bratadex.File.Handler.File_OnLoadUnicode loadUnicodeEventHandler = new Bratadex.File.Handler.File_OnLoadUnicode(File_OnLoadUnicode);
          if (!binaryFile.LoadUnicode(strFilePath, loadUnicodeEventHandler, ref nRC))
          {
            m_bLoading = false;
            Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::Load", 9652, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
            return false;
          }
          break;
      }
      m_bLoading = false;
      return true;
    }

    /// <summary>
    /// Mirrors Load: it checks the path, sets m_bSaving around the BinaryFile call and picks the
    /// File_OnSave callback by encoding. An unmatched encoding also returns true without writing.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC)
    {
      if (string.IsNullOrEmpty(strFilePath))
      {
        nRC = 1001;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::Save", 9683, Bratadex.Utils.BaseError.GetErrorMessage(1001));
        return false;
      }
      m_bSaving = true;
      Bratadex.File.BinaryFile binaryFile = new Bratadex.File.BinaryFile();
      switch (enumDatEncoding)
      {
        case DatEncoding.SJIS:
          Bratadex.File.Handler.File_OnSaveMultiBytes saveMultiBytesEventHandler = new Bratadex.File.Handler.File_OnSaveMultiBytes(File_OnSaveMultiBytes);
          if (!binaryFile.SaveMultiBytes(strFilePath, saveMultiBytesEventHandler, ref nRC))
          {
            m_bSaving = false;
            Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::Save", 9699, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
            return false;
          }
          break;
        case DatEncoding.UTF8:
          Bratadex.File.Handler.File_OnSaveUnicode saveUnicodeEventHandler = new Bratadex.File.Handler.File_OnSaveUnicode(File_OnSaveUnicode);
          if (!binaryFile.SaveUnicode(strFilePath, saveUnicodeEventHandler, ref nRC))
          {
            m_bSaving = false;
            Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::Save", 9711, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
            return false;
          }
          break;
      }
      m_bSaving = false;
      return true;
    }

    /// <summary>
    /// Reads, in order, a flag byte, the timing record, an Int32 folder count and that many folder
    /// records, matching the order File_OnSaveMultiBytes writes them. Each part goes into a local
    /// first and the fields are assigned only at the end, so a read failure part-way leaves this
    /// object unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC)
    {
      if (fs == null)
      {
        nRC = 1001;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnLoadMultiBytes", 9747, Bratadex.Utils.BaseError.GetErrorMessage(1001));
        return false;
      }
      byte bytAutoBackupFlag = 0;
      bool bAutoBackupFlag = false;
      if (!Bratadex.File.BinaryFile.ReadByte(fs, ref bytAutoBackupFlag))
      {
        nRC = 1102;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnLoadMultiBytes", 9762, Bratadex.Utils.BaseError.GetErrorMessage(1102));
        return false;
      }
      // The event is raised once after each part. For n folders that is 3 + n events, each
      // carrying the path and stream.
      raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));
      // Only byte 49 yields true; 48, 0 or any other byte yields false, because the local on the
      // right is still false here.
      bAutoBackupFlag = bytAutoBackupFlag == (byte) 49 || bAutoBackupFlag;
      
      BackupTimingDateTime backupTimingDate = new BackupTimingDateTime();
      if (!backupTimingDate.File_OnLoadMultiBytes(strFilePath, fs, ref nRC))
      {
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnLoadMultiBytes", 9777, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
        return false;
      }
      raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

      int nFolderCount = 0;
      if (!Bratadex.File.BinaryFile.ReadInt32(fs, ref nFolderCount))
      {
        nRC = 1102;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnLoadMultiBytes", 9790, Bratadex.Utils.BaseError.GetErrorMessage(1102));
        return false;
      }
      raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

      List<BackupFolderData> backupFolderDataList = new List<BackupFolderData>();
      
      // A count of zero or a negative count runs no iterations and loads an empty list.
      int i = 0;
      for(; i < nFolderCount; ++i)
	  {
	    BackupFolderData backupFolder = new BackupFolderData();
	    if (!backupFolder.File_OnLoadMultiBytes_ForAutobackupNextSchedule(strFilePath, fs, ref nRC))
	    {
	      Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnLoadMultiBytes", 9805, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
	      return false;
	    }
	    raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));
	    backupFolderDataList.Add(backupFolder);
	  }

      // The commit happens only here, after every record has been read successfully.
      m_bAutoBackupFlag = bAutoBackupFlag;
      m_BackupTimingDateTime.op_Assign(backupTimingDate);
      m_lstBackupFolderData.Clear();
      m_lstBackupFolderData.AddRange(backupFolderDataList);
      return true;
    }

    /// <summary>
    /// Writes the flag byte (49 when set, 48 when clear), the timing record, the Int32 folder count
    /// and then each folder in list order. A failure part-way returns false after earlier parts are
    /// already in the stream.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC)
    {
      if (fs == null)
      {
        nRC = 1001;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnSaveMultiBytes", 9846, Bratadex.Utils.BaseError.GetErrorMessage(1001));
        return false;
      }
      sbyte sbAutoBackupFlag = !m_bAutoBackupFlag ? (sbyte) 48 : (sbyte) 49;
      if (!Bratadex.File.BinaryFile.WriteByte(fs, (byte) sbAutoBackupFlag))
      {
        nRC = 1103;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnSaveMultiBytes", 9860, Bratadex.Utils.BaseError.GetErrorMessage(1103));
        return false;
      }
      
      if (!m_BackupTimingDateTime.File_OnSaveMultiBytes(strFilePath, fs, ref nRC))
      {
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnSaveMultiBytes", 9867, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
        return false;
      }
      
      int n = m_lstBackupFolderData.Count;
      if (!Bratadex.File.BinaryFile.WriteInt32(fs, n))
      {
        nRC = 1103;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnSaveMultiBytes", 9876, Bratadex.Utils.BaseError.GetErrorMessage(1103));
        return false;
      }
      
      int i = 0;
      for(; i < n; ++i)
      {
	   if (!m_lstBackupFolderData[i].File_OnSaveMultiBytes_ForAutobackupNextSchedule(strFilePath, fs, ref nRC))
	   {
	     Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnSaveMultiBytes", 9885, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
	     return false;
	   }
      }
      return true;
    }

    /// <summary>
    /// Uses the same layout, event sequence and commit-at-end rule as File_OnLoadMultiBytes. It
    /// reads through the StreamReader overloads of BinaryFile and the Unicode callbacks of the
    /// nested types.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC)
    {
      if (sr == null)
      {
        nRC = 1001;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnLoadUnicode", 9913, Bratadex.Utils.BaseError.GetErrorMessage(1001));
        return false;
      }
      byte bytAutoBackupFlag = 0;
      bool bAutoBackupFlag = false;
      if (!Bratadex.File.BinaryFile.ReadByte(sr, ref bytAutoBackupFlag))
      {
        nRC = 1102;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnLoadUnicode", 9928, Bratadex.Utils.BaseError.GetErrorMessage(1102));
        return false;
      }
      raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));
      // As in the multibyte path, only byte 49 sets the flag.
      bAutoBackupFlag = bytAutoBackupFlag == (byte) 49 || bAutoBackupFlag;
      
      BackupTimingDateTime backupTimingDate = new BackupTimingDateTime();
      if (!backupTimingDate.File_OnLoadUnicode(strFilePath, sr, ref nRC))
      {
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnLoadUnicode", 9943, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
        return false;
      }
      raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

      int nFolderCount = 0;
      if (!Bratadex.File.BinaryFile.ReadInt32(sr, ref nFolderCount))
      {
        nRC = 1102;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnLoadUnicode", 9956, Bratadex.Utils.BaseError.GetErrorMessage(1102));
        return false;
      }
      raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

      List<BackupFolderData> backupFolderDataList = new List<BackupFolderData>();
      
      int i = 0;
      // A zero or negative count again leaves the list empty.
      for(; i < nFolderCount; ++i)
      {
        BackupFolderData backupFolder = new BackupFolderData();
	    if (!backupFolder.File_OnLoadUnicode_ForAutobackupNextSchedule(strFilePath, sr, ref nRC))
	    {
	    	Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnLoadUnicode", 9971, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
	    	return false;
	    }
        raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));
        backupFolderDataList.Add(backupFolder);
      }

      m_bAutoBackupFlag = bAutoBackupFlag;
      m_BackupTimingDateTime.op_Assign(backupTimingDate);
      m_lstBackupFolderData.Clear();
      m_lstBackupFolderData.AddRange(backupFolderDataList);
      return true;
    }

    /// <summary>
    /// Writes the same sequence as File_OnSaveMultiBytes through the StreamWriter overloads, so the
    /// Unicode load reads it back field for field.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC)
    {
      if (sw == null)
      {
        nRC = 1001;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnSaveUnicode", 10012, Bratadex.Utils.BaseError.GetErrorMessage(1001));
        return false;
      }
      sbyte sbAutoBackupFlag = !m_bAutoBackupFlag ? (sbyte) 48 : (sbyte) 49;
      if (!Bratadex.File.BinaryFile.WriteByte(sw, (byte) sbAutoBackupFlag))
      {
        nRC = 1103;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnSaveUnicode", 10023, Bratadex.Utils.BaseError.GetErrorMessage(1103));
        return false;
      }

      if (!m_BackupTimingDateTime.File_OnSaveUnicode(strFilePath, sw, ref nRC))
      {
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnSaveUnicode", 10030, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
        return false;
      }
      
      int n = m_lstBackupFolderData.Count;
      if (!Bratadex.File.BinaryFile.WriteInt32(sw, n))
      {
        nRC = 1103;
        Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnSaveUnicode", 10039, Bratadex.Utils.BaseError.GetErrorMessage(1103));
        return false;
      }
      
      int i = 0;
      for(; i < n; ++i)
      {
        if (!m_lstBackupFolderData[i].File_OnSaveUnicode_ForAutobackupNextSchedule(strFilePath, sw, ref nRC))
        {
          Bratadex.Utils.BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::AutobackupNextSchedule::File_OnSaveUnicode", 10048, Bratadex.Utils.BaseError.GetErrorMessage(nRC));
          return false;
        }
      }
      
      return true;
    }
    #endregion Load Save
	
	#region Public Properties
	[Category("次回バックアップ予定")]
	[Description("アカウント ID")]
	public string AccountId
	{
		get
		{
			return m_strAccountId;
		}
		set
		{
			m_strAccountId = value;
		}
	}
	[Category("次回バックアップ予定")]
	[Description("自動バックアップフラグ")]
	public bool AutoBackupFlag
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return m_bAutoBackupFlag;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			m_bAutoBackupFlag = value;
		}
	}
	/// <summary>
	/// Content visibility makes designer serialization write the timing record's own properties
	/// instead of replacing the object. This property must stay non-null, because Clear,
	/// op_Equality and the save callbacks dereference it.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[Category("次回バックアップ予定")]
	[Description("バックアップタイミング")]
	public BackupTimingDateTime BackupTimingDateTime
	{
		get
		{
			return m_BackupTimingDateTime;
		}
		set
		{
			m_BackupTimingDateTime = value;
		}
	}
	/// <summary>
	/// The getter hands out the live list, so a caller's changes alter this object directly and are
	/// what Save writes. The list must stay non-null.
	/// </summary>
	[Category("次回バックアップ予定")]
	[Description("バックアップフォルダデータリスト")]
	public List<BackupFolderData> BackupFolderDataList
	{
		get
		{
			return m_lstBackupFolderData;
		}
		set
		{
			m_lstBackupFolderData = value;
		}
	}
	[Description("保存ディレクトリパス")]
	[Category("次回バックアップ予定")]
	public string SaveDirPath
	{
		get
		{
			return m_strSaveDirPath;
		}
		set
		{
			m_strSaveDirPath = value;
		}
	}
	#endregion Public Fields

    #region Destructor

    /// <summary>
    /// When disposing, the members are cleared and released, and the finally block still disposes
    /// the base if that step throws. The false path leaves the managed members alone.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
    {
      if (bDisposing)
      {
        try
        {
          ReleaseMembers();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
        base.Dispose(false);
    }
    #endregion Destructor
  }
}
