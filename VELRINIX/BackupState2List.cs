/*
 * Declares an empty list of Windows Forms forms that adds no members of its own.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELRINIX
{
    public class BackupState2List : List<Form>
    {
    }
}
