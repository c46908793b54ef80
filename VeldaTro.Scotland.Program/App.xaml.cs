namespace VeldaTro.Scotland.Program
{
    #region using
    using System;
    using System.IO;
    using System.Windows;
    using VeldaTro.Scotland.Library;
    #endregion using

    /// <summary>
    /// the start: opens the tables window of the project file named on the command line
    /// </summary>
    public partial class App : Application
    {
        private void App_Startup(object sender, StartupEventArgs sea)
        {
            // without a project file there is nothing to show
            if (sea.Args.Length == 0)
            {
                MessageBox.Show(AllTexts.INF_Start_NoFile, AllTexts.INF_Banner_Screen, MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown(1);
                return;
            }

            try
            {
                // the tables belong to the project file
                string strFullPath = Path.GetFullPath(sea.Args[0]);
                ProjectDataPackage pdp = ProjectDataPackage.Load(strFullPath);
                new WpfTablesWindow(pdp, new ProgramSettings(), new TablesDefineClassic(strFullPath)).Show();
            }
            catch (Exception ex)
            {
                // a file that cannot be read ends the program
                MessageBox.Show(ex.Message, AllTexts.INF_Banner_Screen, MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown(1);
            }
        }
    }
}
