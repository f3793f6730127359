using System.Windows.Forms;

namespace obveza.Tools
{
	public static class LocalizedFolderBrowserDialog
	{
		public static FolderBrowserDialog Create()
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru")
				localize( folderBrowserDialog );
			return folderBrowserDialog;
		}

		static void localize( FolderBrowserDialog fbd )
		{
			// The controls are private fields of Mono's FolderBrowserDialog; under .NET they are
			// absent and nothing is changed.
			fbd.getFieldControl( "form" )?.setText( "Обзор папок" );
			fbd.getFieldControl( "cancelButton" )?.setText( "Отмена" );
			fbd.getFieldControl( "newFolderButton" )?.setText( "Создать папку" );
			fbd.getFieldMenuItem( "newFolderMenuItem" )?.setText( "Создать папку" );
		}
	}
}
