using System;
using System.Collections.Generic;
using Bratadex.Utils;

namespace Bratadex.Velrinix.Data
{
    using Debug = System.Diagnostics.Debug;
  /// <summary>
  /// A list of tags. Dispose only empties the list: the TagData objects may be shared with
  /// other lists (Exclude and AddRange copy references), so they are not disposed here.
  /// </summary>
  public class TagDataList : List<TagData>, IDisposable
  {
    /// <summary>
    /// Logs and returns null when construction runs out of memory, so callers must check for null.
    /// </summary>
    public static TagDataList Create()
    {
      TagDataList pObj = null;

      try
      {
        pObj = new TagDataList();
      }
      catch (OutOfMemoryException e)
      {
        Debug.WriteLine(e);

        BaseLog.WriteErrorLogWithException(
          "TagDataList.cpp",
          "Bratadex::Velrinix::Data::TagDataList::Create",
          41,
          BaseError.GetErrorMessage((int)BaseError.Error.ALLOC),
          e);
      }

      return pObj;
    }

    /// <summary>
    /// True when a tag with exactly this name (case-sensitive) is in the list.
    /// </summary>
    public bool ContainsTagName(string strTagName)
    {
      return Exists(delegate(TagData tag) { return tag != null && tag.TagName == strTagName; });
    }

    /// <summary>
    /// Returns a new list holding the tags of this list whose names are not in lstTagData, in
    /// their order. A null lstTagData excludes nothing. This list is left unchanged.
    /// </summary>
    public TagDataList Exclude(TagDataList lstTagData)
    {
      TagDataList lstResult = new TagDataList();
      foreach (TagData tag in this)
      {
        if (lstTagData == null || tag == null || !lstTagData.ContainsTagName(tag.TagName))
          lstResult.Add(tag);
      }
      return lstResult;
    }

    public void Dispose()
    {
      Clear();
    }
  }
}
