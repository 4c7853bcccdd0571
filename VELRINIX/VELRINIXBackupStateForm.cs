/*
 * Builds the form's controls, disposing the partly built form if that setup throws.
 */
namespace VELRINIX
{
	public partial class VELRINIXBackupStateForm : VELRINIXExForm
	{
		public VELRINIXBackupStateForm()
		{
			bool initialized = false;
			try
			{
				this.InitializeComponent();
				initialized = true;
			}
			finally
			{
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}
	}
}
