using System;
using System.Security.Cryptography;
using System.IO;
using System.Net;
using System.Threading;
namespace UI.Theme
{
  public class UIManager
  {
    #region UIManagerType definition
    public struct UIManagerType
    {
      // Distabutor Appdication name
      public string ApplicationName;
      // key used for encryption
      public string Presenter;
      // key check characters
      public char CheckSum1;
      public char CheckSum2;
      public int DrawPeriod;
      // water resource file
      public string PixelResourcePath;
      public string PixelDescription;
      // redraw resource file
      public string RedrawResourcePath;
      public string RedrawDescription;
      // upgrade version
      public double Version;
      // register check address
      public string RegisterCheckUrl;
      // upgrade check address
      public string UpgradeCheckUrl;
      // tagline file address
      public string TaglineUrl;
      // tagline application name
      public string TaglineApplicationName
      {
        get { return ApplicationName.Replace("-", string.Empty).ToUpper(); }
      }
    }
    #endregion
    #region event
    public delegate void ThemeOK();
    public delegate void BevelNow_Click();
    public event ThemeOK OnTheme;
    #endregion
    #region definition
    // class instance
    UIManagerType uiManagerType;
    // application registry
    RegistryManager registryManager;
    // web request lock
    private static object sLock = new object();
    // water mark
    public int Pixels = 12;
    // It will be over mark
    public int PixelsOpen = 12;
    // message
    public string CheckDateMessage = string.Empty;
    // control redraw
    public bool Redrawable;
    public bool TreeOver = false;
    #endregion
    #region Constructor
    /// <summary>
    /// Theme manage class constructor
    /// </summary>
    /// <param name="uiManagerType">Application settings</param>
    public UIManager(UIManagerType uiManagerType)
    {
      this.uiManagerType = uiManagerType;
      // create register class
      this.registryManager = new RegistryManager(this.uiManagerType.ApplicationName, "Guid");
      // initial start application date and store registory
      Init();
      // is redrawable
      if(GetTheme() == 61) Redrawable = true;
      CheckRegKey();
      if(!Redrawable) InitDate();
      // check the registration again in the background
      ThreadPool.QueueUserWorkItem(new WaitCallback(Init));
    }
    #endregion
    #region Add Events
    public event BevelNow_Click OnBevelNow;
    #endregion
    #region Initialize Storage
    /// <summary>
    /// Check key and date in registries, so write it if don't exit
    /// </summary>
    #region void Init()
    void Init()
    {
      string str = registryManager.Read("Guid");
      if (str == null || str.Length == 0)
        registryManager.Write("Guid", Guid.NewGuid().ToString("N"));

      str = registryManager.Read("Version");
      if (str == null || str.Length == 0)
        registryManager.Write("Version", Guid.NewGuid().ToString("N"));

      str = registryManager.Read("Time");
      if (str == null || str.Length == 0)
        registryManager.Write("Time", Placeholder.Encrypt(DateTime.Now.ToShortDateString(), uiManagerType.Presenter));

      str = registryManager.Read("PatchStart");
      if (str == null || str.Length == 0)
        registryManager.Write("PatchStart", Placeholder.Encrypt("35" + "005300740061007200740020004E006F000100", uiManagerType.Presenter));

      str = registryManager.Read("UpgradeStart");
      if (str == null || str.Length == 0)
        registryManager.Write("UpgradeStart", Placeholder.Encrypt(DateTime.Now.ToShortDateString(), uiManagerType.Presenter));
    }
    #endregion
    #region int GetTheme()
    /// <summary>
    /// Get Theme information, computing on the fly
    /// </summary>
    private int GetTheme()
    {
      int _result = 35;
      string tKey = GetRegisterKey();
      if (tKey != null && tKey.Length - 2 >= 8 && tKey[0] == uiManagerType.CheckSum1 && tKey[tKey.Length - 1] == uiManagerType.CheckSum2)
        if (GetValidKeyCount(tKey) == tKey.Length - 2) return 61;
      return _result;
    }
    #endregion
    #endregion
    #region Check Key and Date for redaw WaterMark
    /// <summary>
    /// Setting Theme
    /// </summary>
    #region bool SetWindowTitle(string theme, out string message)
    public bool SetWindowTitle(string theme, out string message)
    {
      message = string.Empty;

      string guid = registryManager.Read("Guid");
      string time = registryManager.Read("Version");
      if (guid != null && guid.Length > 0 && time != null && time.Length > 0)
      {
        theme = theme.Replace("-", string.Empty).ToUpper();
        if (GetValidKeyCount(theme) == theme.Length && theme.Length >= 8 && Check(theme, out message))
        {
          string tkey = uiManagerType.CheckSum1 + theme + uiManagerType.CheckSum2 + guid;
          tkey = Placeholder.Encrypt(tkey, uiManagerType.Presenter + time);
          registryManager.Write("PatchResult", tkey);

          Redrawable = true;
          TreeOver = false;
          OnTheme();
          return true;
        }
      }

      if (message.Length == 0)
      {
        System.Threading.Thread.Sleep(1000);
        message = "Illegal registration.";
      }
      return false;
    }
    #endregion
    #region Get Register Key
    private string GetRegisterKey()
    {
      string key = null;
      string guid = registryManager.Read("Guid");
      string time = registryManager.Read("Version");
      string theme = registryManager.Read("PatchResult");
      if (guid != null && guid.Length > 0 && time != null && time.Length > 0 && theme != null && theme.Length > 0)
      {
        string tmp = Placeholder.Decrypt(theme, uiManagerType.Presenter + time);
        if (tmp != null)
        {
          int i = tmp.IndexOf(guid);
          if (i > 2) key = tmp.Substring(0, i);
        }
      }
      return key;
    }
    #endregion
    #region Check Registry
    /// <summary>
    /// Check registry
    /// </summary>
    private void CheckRegKey()
    {
      if (GetTheme() != 61) Redrawable = false;
    }

    private void Init(object _obj)
    {
      System.Threading.Thread.Sleep(3000);
      if (GetTheme() != 61) Redrawable = false;
    }
    #endregion
    #region Get Tagline Text
    /// <summary>
    /// Get Tagline string value
    /// </summary>
    public TagLineType GetTaglineText()
    {
      TagLineType tagLineType = new TagLineType();
      try
      {
        using (Stream stream = WebRequest(uiManagerType.TaglineUrl))
        {
          if (stream != null)
          {
            using (StreamReader streamReader = new StreamReader(stream))
            {
              if (!streamReader.EndOfStream)
              {
                string tmp = streamReader.ReadLine();
                if (tmp.IndexOf(uiManagerType.TaglineApplicationName + ":text") != -1)
                {
                  if (!streamReader.EndOfStream)
                  {
                    tagLineType.Text = streamReader.ReadLine();
                  }
                  if (!streamReader.EndOfStream)
                  {
                    tagLineType.Url = streamReader.ReadLine();
                  }
                }
                if (!streamReader.EndOfStream)
                {
                  tmp = streamReader.ReadLine();
                  if (tmp.IndexOf(uiManagerType.TaglineApplicationName + ":key") != -1)
                  {
                    if (!streamReader.EndOfStream)
                    {
                      // current register key
                      string regKey = GetRegisterKey();
                      if (regKey != null)
                      {
                        while (!streamReader.EndOfStream)
                        {
                          tmp = streamReader.ReadLine();
                          if (tmp.IndexOf("License:") != -1) break;
                          string text = Placeholder.Decrypt(tmp, uiManagerType.Presenter);
                          if (text != null && text.Length > 2 && regKey.ToUpper().IndexOf(text.ToUpper()) != -1)
                          {
                            Redrawable = false;
                            TreeOver = true;
                            tagLineType.KeyDisabled = true;
                            break;
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        } //using
      }
      catch { }

      if (Redrawable && ContainsString("00e2-000004f0-0029-ae1fa00e9f09-007c"))
      {
        Redrawable = false;
        TreeOver = true;
        tagLineType.KeyDisabled = true;
      }
      return tagLineType;
    }
    #endregion
    #endregion
    #region Handle Water Mark
    /// <summary>
    /// Handle theme
    /// </summary>
    #region void PaintPixel()
    public void PaintPixel()
    {
      UI.Theme.CommonForms.TrialEnded trialEnded = new CommonForms.TrialEnded(
        this, WindowIcon(uiManagerType.PixelResourcePath), "You only have " + this.Pixels + " days left to audit the \r\n" + uiManagerType.ApplicationName + " Test Suite.",
        uiManagerType.PixelDescription, uiManagerType.ApplicationName
        );
      trialEnded.ShowDialog();
    }
    #endregion
    #region void PaintRedraw()
    public void PaintRedraw()
    {
      UI.Theme.CommonForms.Register register = new CommonForms.Register(
        this, uiManagerType.ApplicationName, uiManagerType.Version,
        WindowIcon(uiManagerType.RedrawResourcePath), uiManagerType.RedrawDescription
        );
      register.ShowDialog();
    }
    #endregion
    private bool Check(string theme, out string message)
    {
      bool isUnlimited = false;
      message = string.Empty;
      try
      {
        using (Stream stream = WebRequest(uiManagerType.RegisterCheckUrl + theme))
        {
          if (stream != null)
          {
            using (StreamReader streamReader = new StreamReader(stream))
            {
              while (!streamReader.EndOfStream)
              {
                string line = streamReader.ReadLine();
                line = line.ToUpper();
                if (line.IndexOf("ERROR") != -1)
                  message = "The license number has an error.";
                else if (line.IndexOf("ALREADY USED") != -1)
                  message = "The license number has already been used.";
                else if (line.IndexOf("UNLIMITED") != -1)
                {
                  isUnlimited = true; message = "Date validation has been removed.";
                }
                else if (line.IndexOf("TITLE") != -1)
                {
                  string tmp = string.Empty;
                  while (line.IndexOf("ENDINFORMATION") == -1 && !streamReader.EndOfStream)
                  {
                    line = streamReader.ReadLine();
                    if (line.IndexOf("ENDINFORMATION") == -1) tmp = tmp + line + "-";
                  }
                  message = message + "Title: \r\n";
                  message = message + "  " + tmp;
                }
              } //while
            }
          }
        } //using
      }
      catch { }
      if (message.Length == 0) message = "The license number couldn't be checked.";
      return isUnlimited;
    }
    #endregion
    #region Check Date
    /// <summary>
    /// Check date for water mark
    /// </summary>
    #region string InitDate()
    /// <summary>
    /// Init date
    /// </summary>
    string InitDate()
    {
      bool isToday = false,
          isExpired = false;
      DateTime secTime;
      string str;
      str = Placeholder.Decrypt(registryManager.Read("PatchStart"), uiManagerType.Presenter);
      if (str != "35" + "005300740061007200740020004E006F000100") isToday = true;

      if (DateTime.TryParse(Placeholder.Decrypt(registryManager.Read("Time"), uiManagerType.Presenter), out secTime))
      {
        TimeSpan span = DateTime.Now.Subtract(secTime);
        Pixels = uiManagerType.DrawPeriod;
        PixelsOpen = span.Days;
        if (span.Days < 0)
          isExpired = true;
        // before half date
        if (span.Days == uiManagerType.DrawPeriod / 2 && !isToday)
          CheckDateMessage = "You only have " + uiManagerType.DrawPeriod / 2 + " days left to audit the Test Suite; after " + uiManagerType.DrawPeriod + " days, your Test Suite will be disabled.";
        // expired
        else
          if (span.Days == uiManagerType.DrawPeriod && !isToday)
            CheckDateMessage = "The " + uiManagerType.DrawPeriod + " days trial period is over, and you can reinstall the software if you fin studies.\r\nThank you for using the " + uiManagerType.ApplicationName + " Test Suite.";
        // expired and keyDisable
        else
          if (span.Days > uiManagerType.DrawPeriod || isExpired || isToday)
          {
            TreeOver = true;
            registryManager.Write("PatchStart", Placeholder.Encrypt("35", uiManagerType.Presenter));
            CheckDateMessage = "The " + uiManagerType.DrawPeriod + " days trial period is over, and you can reinstall the software if you fin studies.\r\nThank you for using the " + uiManagerType.ApplicationName + " Test Suite.";
          }
      }
      else
      {
        TreeOver = true;
        registryManager.Write("PatchStart", Placeholder.Encrypt("35", uiManagerType.Presenter));
        CheckDateMessage = "The " + uiManagerType.DrawPeriod + " days trial period is over, and you can reinstall the software if you fin studies.\r\nThank you for using the " + uiManagerType.ApplicationName + " Test Suite.";
      }
      return CheckDateMessage;
    }
    #endregion
    #endregion
    #region handle upgrade
    #region bool CheckUpgrade(out double version, out string message, out string url)
    /// <summary>
    /// Check upgrade
    /// </summary>
    private bool CheckUpgrade(out double version, out string message, out string url)
    {
      version = 0; message = string.Empty; url = string.Empty;
      // read file from url address
      try
      {
        using (Stream stream = WebRequest(uiManagerType.UpgradeCheckUrl))
        {
          if (stream != null)
          {
            using (StreamReader streamReader = new StreamReader(stream))
            {
              while (!streamReader.EndOfStream)
              {
                // deal with version
                string tmp = streamReader.ReadLine();
                if (tmp.IndexOf("Version") != -1)
                {
                  if (!streamReader.EndOfStream)
                  {
                    // it is version
                    tmp = streamReader.ReadLine();
                    double.TryParse(tmp, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out version);
                  }
                }
                else if (tmp.IndexOf("INFORMATION") != -1)
                {
                  while (!streamReader.EndOfStream && tmp.IndexOf("ENDINFORMATION") == -1)
                  {
                    tmp = streamReader.ReadLine();
                    if (tmp.IndexOf("ENDINFORMATION") == -1) message = message + tmp;
                  }
                }
                else if (tmp.IndexOf("URL") != -1 && !streamReader.EndOfStream)
                  // it is url
                  url = streamReader.ReadLine();
              }
            }
          }
        } //using
      }
      catch
      {
      }
      return version > uiManagerType.Version;
    }
    #endregion
    #region bool AutoCheckUpgrade_Days()
    /// <summary>
    /// Check date limit fifteen days for check upgrade
    /// </summary>
    private bool AutoCheckUpgrade_Days()
    {
      string text = registryManager.Read("UpgradeStart");
      DateTime date;
      if (DateTime.TryParse(Placeholder.Decrypt(text, uiManagerType.Presenter), out date))
        return (DateTime.Now.Subtract(date)).Days >= 15;
      return false;
    }
    #endregion
    #region void AutoCheckUpgrade()
    /// <summary>
    /// Auto check upgrade
    /// </summary>
    public void AutoCheckUpgrade()
    {
      if (AutoCheckUpgrade_Days())
      {
        // last update check was more than 15 days ago
        this.CheckUpgrade(true);
        registryManager.Write("UpgradeStart", Placeholder.Encrypt(DateTime.Now.ToShortDateString(), uiManagerType.Presenter));
      }
    }
    #endregion
    #region void CheckUpgrade()
    public void CheckUpgrade()
    {
      CheckUpgrade(false);
    }
    #endregion
    #region void CheckUpgrade(bool askUserToCheck)
    /// <summary>
    /// Check upgrade
    /// </summary>
    /// <param name="askUserToCheck">Ask User To Check</param>
    public void CheckUpgrade(bool askUserToCheck)
    {
      bool isUpgrade = false;
      double version;
      string message = string.Empty;
      string url = string.Empty;
      if (askUserToCheck)
        if (System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, "Do you want to check for software updates?", uiManagerType.ApplicationName + ": Updates", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.No)
          return;
      System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
      try
      {
        isUpgrade = CheckUpgrade(out version, out message, out url);
      }
      catch { }
      finally
      {
        // Finally, clean up. If an error occurs in our try block, 
        // this next statement is crucial, otherwise the application 
        // will appear hung, not allowing the user to do anything 
        // except kill the process in task manager.
        System.Windows.Input.Mouse.OverrideCursor = null;
      }
      // open by browser
      if (isUpgrade)
      {
        if (System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, "Update " + uiManagerType.ApplicationName + " Test Suite " + message + "now?", "Update " + uiManagerType.ApplicationName + " Test Suite", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
        {
          Uri uri;
          if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
          {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            //指定要启动的进程名称
            process.StartInfo.FileName = url;
            process.StartInfo.UseShellExecute = true;
            process.Start();
            System.Windows.Application.Current.Shutdown();
          }
        }
      }
      else
        System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, "You are using the latest version of this software (version " + string.Format("{0:0.0}", uiManagerType.Version) + ").", uiManagerType.ApplicationName, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
    }
    #endregion
    #endregion
    #region External Methods
    /// <summary>
    /// External invoke methods with this instance
    /// </summary>
    #region bool HandleTheme()
    public bool HandleTheme()
    {
      if (!Redrawable && CheckDateMessage.Length > 0)
      {
        if (TreeOver)
        {
          PaintPixel();
          if (!Redrawable) return false;
        }
        else
          if (System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, this.CheckDateMessage, "Do you want to extend the trial period?\r\nWe can give you another 15 testing days.", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            PaintRedraw();
      }
      else
        if (Redrawable) OnTheme();
      return true;
    }
    #endregion
    #region void BevelNow()
    /// <summary>
    /// For WaterMark class's Raised events
    /// </summary>
    public void BevelNow()
    {
      OnBevelNow();
    }
    #endregion
    #endregion
    #region Other Methods
    #region bool ContainsString(string str)
    /// <summary>
    /// Check hosts file entries
    /// </summary>
    private bool ContainsString(string str)
    {
      try
      {
        string pf = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
        pf = pf + @"\drivers\etc\hosts";
        str = str.ToLower();
        using (StreamReader streamReader = File.OpenText(pf))
        {
          while (!streamReader.EndOfStream)
          {
            string line = streamReader.ReadLine();
            line = line.ToLower();
            if (line.IndexOf(str) != -1)
            {
              if (line.IndexOf("kid") != -1 || line.IndexOf("sun") != -1 || line.IndexOf("soft") != -1) return true;
            }
          }
        }
      }
      catch { }
      return false;
    }
    #endregion
    #region int GetValidKeyCount(string key)
    private int GetValidKeyCount(string key)
    {
      int keyStringLength = 0;
      foreach (char c in key)
        if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z')) keyStringLength++;
      return keyStringLength;
    }
    #endregion
    #region Stream WebRequest(string url)
    private System.IO.Stream WebRequest(string url)
    {
      lock (sLock)
      {
        WebRequest webRequest = null;
        WebResponse webResponse = null;
        try
        {
          webRequest = System.Net.WebRequest.Create(url);
          webRequest.Timeout = 5000;//5s
          ((HttpWebRequest)webRequest).UserAgent = "Wq4t3hsdfgq";
          webResponse = webRequest.GetResponse();
          return webResponse.GetResponseStream();
        }
        catch
        {
          if (webResponse != null) webResponse.Close();
          return null;
        }
      }
    }
    #endregion
    #region System.Windows.Controls.Image WindowIcon(string path)
    private System.Windows.Controls.Image WindowIcon(string path)
    {
      System.Windows.Controls.Image image = new System.Windows.Controls.Image();
      System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetEntryAssembly();
      //Embedded resource base real path
      using (Stream stream = myAssembly.GetManifestResourceStream(path))
      {
        System.Windows.Media.Imaging.PngBitmapDecoder pbd = new System.Windows.Media.Imaging.PngBitmapDecoder(stream, System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat, System.Windows.Media.Imaging.BitmapCacheOption.Default);
        System.Windows.Media.Imaging.BitmapSource bitmapSource = pbd.Frames[0];
        image.Source = bitmapSource;
      }
      return image;
    }
    #endregion
    #endregion
    #region TagLine Class
    /// <summary>
    /// tagline parameter container
    /// </summary>
    public class TagLineType
    {
      public string Text = string.Empty;
      public string Url = string.Empty;
      public bool KeyDisabled = false;
    }
    #endregion
  }
}
