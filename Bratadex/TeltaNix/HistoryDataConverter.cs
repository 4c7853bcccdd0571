/*
 * Supplies a PropertyGrid-style type converter that lets a HistoryData object be expanded into its
 * individual properties. It returns true from GetPropertiesSupported. For a HistoryData instance,
 * GetProperties sorts the described properties with PropertyDescriptorCollection.Sort, which puts
 * the listed names first in that order and any other properties alphabetically after them. Any
 * other object gets the base converter's unsorted collection.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Bratadex.TeltaNix
{
	//****************************************************************************
	// Public クラス
	//****************************************************************************
	public class HistoryDataConverter : System.ComponentModel.ExpandableObjectConverter
	{
		//------------------------------------------------------------
		//コンバーターを構成するプロパティがあるかどうかを示す値を返す
		//------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			// Returning true for every context is what makes the object show as an expandable
			// node, so GetProperties below is actually consulted.
			return true;
		}
		
		//------------------------------------------------------------
		//指定したプロパティのリストを返す
		//指定するのは HistoryDataのみとし、
		//HistoryDataのプロパティをこのリストで宣言した順に並べる
		//------------------------------------------------------------
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object obj, Attribute[] attributes)
		{
			//HistoryData()の場合
			if(obj != null && obj.GetType() == typeof(HistoryData))
			{
				//コレクション化
				var c = TypeDescriptor.GetProperties(obj,attributes);

				//指定した順にソートして返す
				return c.Sort(new string[] {
					"AutobackupId", 
					"ClientAutobackupId", 
					"ClientRestoreId", 
					"StartAt", 
					"EndAt", 
					"FromFolder", 
					"FromFileId", 
					"FromFolderFlag", 
					"ToFolder", 
					"ToFileId", 
					"ToFolderFlag", 
					"FileCount", 
					"FileSize", 
					"FileSizeText", 
					"Status", 
					"ErrorStatus", 
					"ExecMode",
					"TargetDate",
					"NotExistDownloadFlag"
				});
			}
			//もとからのコレクションを返す
			else { return base.GetProperties(context, obj, attributes); }
		}
	}
}
