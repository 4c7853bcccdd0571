/*
 * Holds a tag name and a use time, both kept as strings, with copy, comparison and reset helpers
 * laid out the same way as FileAttribute; Dispose only clears the two strings.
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
  public class TagData : IDisposable
  {
    private string m_strTagName;
    private string m_strUseTime;

    /// <summary>
    /// Yields null, after logging, when the allocation raises OutOfMemoryException; otherwise it
    /// returns a new cleared instance.
    /// </summary>
    public static TagData Create()
    {
      TagData pObj = null;

      try
      {
        pObj = new TagData();
      }
      catch (OutOfMemoryException e)
      {
        Debug.WriteLine(e);

        BaseLog.WriteErrorLogWithException(
          "TagData.cpp",
          "Bratadex::Velrinix::Data::TagData::Create",
          45,
          BaseError.GetErrorMessage((int)BaseError.Error.ALLOC),
          e);
      }

      return pObj;
    }

    /// <summary>
    /// Both fields start as empty strings, then op_Assign replaces them with the values of data,
    /// which must not be null.
    /// </summary>
    public TagData(TagData data)
    {
      Clear();

      op_Assign(data);

    }

    public TagData()
    {
      Clear();
    }

    private void Release()
    {
      Clear();
    }

    public TagData op_Assign(TagData data)
    {
      m_strTagName = data.m_strTagName;
      m_strUseTime = data.m_strUseTime;

      return this;
    }

    /// <summary>
    /// Both strings are compared by value; the use time is text, so two times written in different
    /// formats count as unequal.
    /// </summary>
    public bool op_Equality(TagData data)
    {
      if (m_strTagName != data.m_strTagName)
        return false;

      if (m_strUseTime != data.m_strUseTime)
        return false;

      return true;
    }

    public bool op_Inequality(TagData data)
    {
      return !op_Equality(data);
    }

    /// <summary>
    /// Uses String.Empty rather than null, so a fresh or cleared object never hands out null from
    /// either property.
    /// </summary>
    public void Clear()
    {
      m_strTagName = String.Empty;
      m_strUseTime = String.Empty;
    }

    public string TagName
    {
      get
      {
        return m_strTagName;
      }
      set
      {
        m_strTagName = value;
      }
    }

    public string UseTime
    {
      get
      {
        return m_strUseTime;
      }
      set
      {
        m_strUseTime = value;
      }
    }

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
