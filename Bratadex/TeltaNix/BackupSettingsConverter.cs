/*
 * Gives BackupSettings a fixed property order when its properties are expanded. For an object
 * whose exact type is BackupSettings, the properties are sorted into the listed sequence; any
 * other object gets ExpandableObjectConverter's default handling.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Bratadex.TeltaNix
{
  public class BackupSettingsConverter : ExpandableObjectConverter
  {
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object obj, Attribute[] attributes)
    {
      // The exact-type test excludes subclasses of BackupSettings. Property names missing from the
      // list are placed after the listed ones.
      if (obj != null && obj.GetType() == typeof (BackupSettings))
        return TypeDescriptor.GetProperties(obj, attributes).Sort(new string[] {
          "AccountId",
          "AutoBackupFlag",
          "BackupTiming",
          "BackupTimingDayOfMonth",
          "BackupTimingDayOfWeek",
          "BackupTimingHour",
          "BackupTimingMin",
          "BackupHiddenFiles",
          "ToFolderId",
          "ToFolderPath",
          "BackupFolderDataList",
          "SaveDirPath"        
        });
      return base.GetProperties(context, obj, attributes);
    }
  }
}
