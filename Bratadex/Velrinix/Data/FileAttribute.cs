/*
 * Holds a path, a directory flag, a size, two 32-bit time values and a hidden flag behind plain
 * get/set properties. It also gives copy, field-by-field comparison and reset helpers, and Clear
 * is also what Dispose runs.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography;
using Bratadex.Utils;

namespace Bratadex.Velrinix.Data
{
    using Debug = System.Diagnostics.Debug;
  public class FileAttribute : IDisposable
  {
    private string m_strFilePath;
    private bool m_bDir;
    private long m_nFileSize;
    private int m_t32Atime;
    private int m_t32Mtime;
    private bool m_bHidden;

    /// <summary>
    /// Returns null instead of throwing when construction raises OutOfMemoryException, after
    /// writing the exception to debug output and the error log, so callers must check the result.
    /// </summary>
    public static FileAttribute Create()
    {
      FileAttribute pObj = null;

      try
      {
        pObj = new FileAttribute();
      }
      catch (OutOfMemoryException e)
      {
        Debug.WriteLine(e);

        BaseLog.WriteErrorLogWithException(
          "FileAttribute.cpp",
          "Bratadex::Velrinix::Data::FileAttribute::Create",
          44,
          BaseError.GetErrorMessage((int)BaseError.Error.ALLOC),
          e);
      }

      return pObj;
    }

    /// <summary>
    /// Clear runs first so every field has a defined value, then op_Assign overwrites all six from
    /// data; a null data throws NullReferenceException inside op_Assign.
    /// </summary>
    public FileAttribute(FileAttribute data)
    {
      Clear();

      op_Assign(data);

    }

    public FileAttribute()
    {
      Clear();
    }

    private void Release()
    {
      Clear();
    }

    /// <summary>
    /// Copies the six fields from data and returns this so assignments can be chained; the path
    /// string reference is shared, which does not matter because strings are immutable.
    /// </summary>
    public FileAttribute op_Assign(FileAttribute data)
    {
      m_strFilePath = data.m_strFilePath;
      m_bDir = data.m_bDir;
      m_nFileSize = data.m_nFileSize;
      m_t32Atime = data.m_t32Atime;
      m_t32Mtime = data.m_t32Mtime;
      m_bHidden = data.m_bHidden;

      return this;
    }

    /// <summary>
    /// Compares fields in declaration order and stops at the first difference; the path uses string
    /// value comparison, so equal texts match even when they are distinct objects.
    /// </summary>
    public bool op_Equality(FileAttribute data)
    {
      if (m_strFilePath != data.m_strFilePath)
        return false;

      if (m_bDir != data.m_bDir)
        return false;

      if (m_nFileSize != data.m_nFileSize)
        return false;

      if (m_t32Atime != data.m_t32Atime)
        return false;

      if (m_t32Mtime != data.m_t32Mtime)
        return false;

      if (m_bHidden != data.m_bHidden)
        return false;

      return true;
    }

    public bool op_Inequality(FileAttribute data)
    {
      return !op_Equality(data);
    }

    public void Clear()
    {
      m_strFilePath = String.Empty;
      m_bDir = false;
      m_nFileSize = 0;
      m_t32Atime = 0;
      m_t32Mtime = 0;
      m_bHidden = false;
    }

    public string FilePath
    {
      get
      {
        return m_strFilePath;
      }
      set
      {
        m_strFilePath = value;
      }
    }

    public bool Dir
    {
      get
      {
        return m_bDir;
      }
      set
      {
        m_bDir = value;
      }
    }

    public long FileSize
    {
      get
      {
        return m_nFileSize;
      }
      set
      {
        m_nFileSize = value;
      }
    }

    public int Atime
    {
      get
      {
        return m_t32Atime;
      }
      set
      {
        m_t32Atime = value;
      }
    }

    public int Mtime
    {
      get
      {
        return m_t32Mtime;
      }
      set
      {
        m_t32Mtime = value;
      }
    }

    public bool Hidden
    {
      get
      {
        return m_bHidden;
      }
      set
      {
        m_bHidden = value;
      }
    }

    /// <summary>
    /// Only the disposing path clears the fields; no unmanaged resource is held, so disposal just
    /// leaves the object in the state Clear gives.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        Release();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
