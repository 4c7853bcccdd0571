using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Bratadex.TeltaNix
{
  /// <summary>
  /// Expands AutobackupNextSchedule in a property grid and shows its properties in a fixed order
  /// instead of alphabetically.
  /// </summary>
  public class AutobackupNextScheduleConverter : ExpandableObjectConverter
  {
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object obj, Attribute[] attributes)
    {
      // Exact type match, so subclasses of AutobackupNextSchedule fall back to the default ordering.
      if (obj != null && obj.GetType() == typeof (AutobackupNextSchedule))
        return TypeDescriptor.GetProperties(obj, attributes).Sort(new string[] {
          "AccountId",
          "AutoBackupFlag",
          "BackupTimingDateTime",
          "BackupFolderDataList",
          "SaveDirPath"
        });
      return base.GetProperties(context, obj, attributes);
    }
  }
}
