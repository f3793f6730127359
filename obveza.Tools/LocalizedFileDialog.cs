/*
 * Replaces English captions in a file dialog's internal controls with Russian ones by reaching its
 * private fields through reflection. The view menu, column headers, directory combo box, side
 * buttons and toolbar context menu are each looked up separately. A group whose field cannot be
 * found is skipped, and the dialog keeps the captions it had. fdType must be the class that
 * declares those private fields.
 */
using System;
using System.Windows.Forms;

#pragma warning disable

namespace obveza.Tools
{
    /// <summary>
    /// Maintaining of file dialog locale.
    /// </summary>
    internal static class LocalizedFileDialog
    {
        /// <summary>
        /// Language localization of dialog "Open file", "Save file", OK, Cancel... 
        /// </summary>
        /// <param name="fd">dialog "Open file"</param>
        /// <param name="fdType">"System.Type" of the first formal parameter (dialog "Open file")</param>
        internal static void localize(FileDialog fd, Type fdType)
        {
            //Windows file view change language
            Control mwfFileView = ControlExtentions.getFieldControl(fd, fdType, "mwfFileView");
            // These menu items are read through mwfFileView's runtime type, so the fields must be
            // declared on that class itself. A missing item returns null and its caption is left
            // unchanged.
            if (mwfFileView != null) {
                mwfFileView.getFieldMenuItem( "menuItemView" )?.setText( "Вид" );

                mwfFileView.getFieldMenuItem( "smallIconMenutItem" )?.setText( "Мелкие значки" );

                mwfFileView.getFieldMenuItem( "tilesMenutItem" )?.setText( "Плитка" );

                mwfFileView.getFieldMenuItem( "largeIconMenutItem" )?.setText( "Крупные значки" );

                mwfFileView.getFieldMenuItem( "listMenutItem" )?.setText( "Список" );

                mwfFileView.getFieldMenuItem( "detailsMenutItem" )?.setText( "Таблица" );

                mwfFileView.getFieldMenuItem( "menuItemNew" )?.setText( "Создать" );

                mwfFileView.getFieldMenuItem( "newFolderMenuItem" )?.setText( "Создать папку" );

                mwfFileView.getFieldMenuItem( "showHiddenFilesMenuItem" )?.setText( "Показать скрытые файлы" );

                // The headers come from a private array field. A null or differently typed value
                // skips this whole block.
                System.Windows.Forms.ColumnHeader[] columns = mwfFileView.getFieldValue( "columns" ) as System.Windows.Forms.ColumnHeader[];
                if (columns != null) {
                    foreach (System.Windows.Forms.ColumnHeader ch in columns) {
                        // Headers are matched by their exact English text, including the leading
                        // or trailing space, and the Russian text keeps the same spacing. For
                        // example, " Name" becomes " Имя", while "Name" without the space is left
                        // as is.
                        switch (ch.Text) {
                        case " Name":
                            ch.Text = " Имя";
                            break;
                        case "Size ":
                            ch.Text = "Размер ";
                            break;
                        case " Type":
                            ch.Text = " Тип";
                            break;
                        case " Last Access":
                            ch.Text = " Время доступа";
                            break;
                        default:
                            break;
                        }
                    }
                }
            }

            //File view change language
            Control dirComboBox = ControlExtentions.getFieldControl( fd, fdType, "dirComboBox" );
            if (dirComboBox != null) {
                // Each combo box entry is an object in a private field whose own private name
                // field holds the label, so the value is written two levels down. The outer fields
                // must exist, since setFieldOfField reads the inner field from whatever object the
                // outer one holds.
                dirComboBox.setFieldOfField( "recentlyUsedDirComboboxItem", "name", "Недавно использованные" );

                dirComboBox.setFieldOfField( "desktopDirComboboxItem", "name", "Рабочий стол" );

                dirComboBox.setFieldOfField( "personalDirComboboxItem", "name", "Персональный каталог" );

                dirComboBox.setFieldOfField( "myComputerDirComboboxItem", "name", "Этот компьютер" );

                dirComboBox.setFieldOfField( "networkDirComboboxItem", "name", "Сеть" );
            }

            //Big buttons left change language
            Control popupButtonPanel = ControlExtentions.getFieldControl( fd, fdType, "popupButtonPanel" );
            if (popupButtonPanel != null) {
                // The panel's buttons are plain Controls, so their Text is set directly.
                popupButtonPanel.getFieldControl( "recentlyusedButton" )?.setText( "Недавно использованные" );

                popupButtonPanel.getFieldControl( "desktopButton" )?.setText( "Рабочий стол" );

                popupButtonPanel.getFieldControl( "personalButton" )?.setText( "Персональный каталог" );

                popupButtonPanel.getFieldControl( "mycomputerButton" )?.setText( "Этот компьютер" );

                popupButtonPanel.getFieldControl( "networkButton" )?.setText( "Сеть" );
            }

            //Tools change language
            System.Windows.Forms.ContextMenu menuToolBarContextMenu = ControlExtentions.getContextMenu( fd, fdType, "menueToolBarButtonContextMenu" );

            if (menuToolBarContextMenu != null) {
                foreach (System.Windows.Forms.MenuItem mi in menuToolBarContextMenu.MenuItems) {
                    // Toolbar view items are matched by their current English caption. Any other
                    // caption, including one already translated by an earlier call, falls through
                    // unchanged.
                    switch (mi.Text) {
                    case "Small Icon":
                        mi.Text = "Мелкие значки";
                        break;
                    case "Tiles":
                        mi.Text = "Плитка";
                        break;
                    case "Large Icon":
                        mi.Text = "Крупные значки";
                        break;
                    case "List":
                        mi.Text = "Список";
                        break;
                    case "Details":
                        mi.Text = "Таблица";
                        break;
                    }
                }
            }
        }
    }
}
