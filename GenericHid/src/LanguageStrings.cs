/*
 * Keeps the user-interface texts of a mouse settings program in public string fields that start
 * with English defaults, and can replace them with texts from a per-language file. selectlan
 * builds the file path from the program's start folder and a language name and loads it through
 * FileToData.LoadTxtFile. When a list comes back, selectlan pads it to 100 entries and copies
 * entries 1 to 99 into the fields by fixed position. The private list is shared between the two
 * roles: before the call it is the fallback text, and after the call it holds the loaded result.
 * When the load yields null, every field keeps the value it already held.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using HIDClass;
using GenericHid;


namespace GenericHid
{
    /// <summary>
    /// Each Lan field that selectlan assigns from index N takes entry N of the loaded list. Its
    /// initial value here is shown only while no file has loaded, and it can differ slightly from
    /// the built-in list entry at the same index.
    /// </summary>
    class LanguageStrings
    {
        /// <summary>
        /// Built-in texts in the order a language file uses. Position N here matches line N of the
        /// file and the index read in selectlan. selectlan replaces this list with the loaded file
        /// (or null), filled up from this list where the file is shorter.
        /// </summary>
        private List<string> Languagecurrent = new List<string> { "Contoso Mouse", "Left button", "Right button", "Middle button", "Double click", "4th button", "5th button", "Tilt left", "Tilt Right", "Advanced feature",
          "ALT","CTRL","SHIFT","WIN","No function","Settings","Close","Restore","Report rate","DPI",
          "Mode switched","Office","Entertainment","Chat", "OK", "Cancel", "Apply", "Open", "Exit",  "Set up advanced feature",
          "Start","Stop","By time",   "Basic commands", "Cut", "Copy", "Paste", "Delete", "Undo", "Select All", "Search", "New", "Print", "Save",
          "Additional commands","Switch window","Close window","My Computer","Run","Show Desktop",  "Zoom in","Zoom out",  "Media functions",
          "Play/Pause","Stop","Previous","Next", "Volume up", "Volume down", "Mute","Sensitivity settings","x-axis","y-axis",
          "Sensitivity","X / Y-axis adjustment", "General adjustment","Pointer Speed", "Vertical Scrolling","Horizontal Scrolling", "Fast", "Slow", "Test the speed of Double-click ", "Can not find the mouse",
          "Make sure the mouse is connected to USB port, after that you can start working. Thanks!", "Keyboard macro function", "Battery power capacity", "Click the following Start button to set the combination keys function, after finish setting, click Stop to end the function setting.",
          "You can combine different modifier keys (ALT,CTRL,SHIFT,WIN, and ALT-Gr for some keyboards) with other standard keys such as letters and numbers in the keystroke assignment.",  "Click Start to set combination keys function.  Click Stop for finish setting.", "Version:", "Help", "Scrolling Mode",  "Pointer",  "Focus",
          "Scrolling mode:&When you choose 'Pointer', the scrolling function will work at the window of pointer location.&When you choose 'Focus', the scrolling function will work at the window which is currently selected.", "DPI setting", "Default",
          "1st level", "2nd level", "3rd level", "Current report rate", "Charger indicator ", "On", "Off", "Settings are only valid for gaming mode", "Basic settings", "Advanced settings"  };
        /// <summary>
        /// Entry 0 of the built-in list and of any loaded file is never read. This field changes
        /// only to the fixed name that selectlan assigns after a successful load.
        /// </summary>
        public string LanAppName = "MX-3200 Mouse";
        public string LanMLeft = "Left button";
        public string LanMRight = "Right button";
        public string LanMMiddle = "Middle button";
        public string LanMDClick = "Double click";
        public string Lan4Key = "4th button";
        public string Lan5Key = "5th button";
        public string LanTLeft = "Tilt left";
        public string LanTRight = "Tilt Right";
        public string LanADFeature = "Advanced feature";

        /// <summary>
        /// Indices 10 to 13 are the modifier key names. A file may translate them, and the texts
        /// shown on screen then follow the file.
        /// </summary>
        public string LanALT = "ALT";
        public string LanCTRL = "CTRL";
        public string LanSHIFT = "SHIFT";
        public string LanWIN = "WIN";
        public string LanButtOff = "No function";
        public string LanSetting = "Settings";
        public string LanCloseSetting = "Close";
        public string LanDefault = "Restore";
        public string LanReptRate = "Report rate";
        public string LanDPI = "DPI";
        
        public string LanModeSwitch = "Mode switched";
        public string LanOffice = "Office";
        public string LanEnterainment = "Entertainment";
        public string LanChat = "Chat";

        /// <summary>
        /// The padding spaces exist only in this default. A loaded file, or the built-in entry "OK"
        /// at index 24 used for a short file, replaces it without them.
        /// </summary>
        public string LanOK = " OK ";
        public string LanCancel = "Cancel";
        public string LanApply = "Apply";
        public string LanOpen = "Open";
        public string LanExit = "Exit";
        
        public string LanSetupADFeature = "Set up advanced feature";
        public string LanStart = "Start";
        public string LanEnd = "Stop";
        public string LanByTime = "By time";


        public string LanBasicComm = "Basic commands";
        public string LanClip = "Cut";
        public string LanCopy = "Copy";
        public string LanPaste = "Paste";
        public string LanDelete = "Delete";
        public string LanRevoke = "Undo";
        public string LanAll = "Select All";
        public string LanSearch = "Search";
        public string LanNew = "New";
        public string LanPrint = "Print";
        public string LanSave = "Save";

        public string LanAddiComm = "Additional commands"; 
        public string LanExchWindow = "Switch window";
        public string LanCloseWindow = "Close window";   
        public string LanResManage =  "My Computer";
        public string LanRun = "Run";
        public string LanShowDesktop = "Show Desktop";
        public string LanZoomin = "Zoom in";
        public string LanZoomOut = "Zoom out";

        /// <summary>
        /// The built-in list holds "Media functions" at index 52, so a file too short to reach that
        /// index shows the plural instead of this text.
        /// </summary>
        public string LanMediaFunction = "Media function";
        public string LanMPlay ="Play/Pause";
        public string LanMStop = "Stop";
        public string LanMPre = "Previous";
        public string LanMNext = "Next";
        public string LanMVoumeup = "Volume up";
        public string LanMVoumedown = "Volume down";
        public string LanMMute = "Mute";



        public string LanSenseSetting = "Sensitivity settings";
        public string LanXaxis = "x-axis";
        public string LanYaxis = "y-axis";
        public string LanSense = "Sensitivity";
        public string LanXYaxisAdj = "X / Y-axis adjustment";
        public string LanTotalAdj = "General adjustment";
        public string LanPointSpeed = "Pointer Speed";
        public string LanVerticalWhe = "Vertical Scrolling";
        public string LanLevelWheelNum = "Horizontal Scrolling";
        public string LanFast = "Fast";
        public string LanSlow = "Slow";
        public string LanTestSpeed = "Test the speed of Double-click ";

        /// <summary>
        /// The missing-device message is split into a heading at index 72 and a longer text at
        /// index 73.
        /// </summary>
        public string LanCanFindM = "Can not find the mouse";
        public string LanCanFindM2 = "Make sure the mouse is connected to USB port, after that you can start working. Thanks!";

        /// <summary>
        /// The built-in entry at index 74 reads "Keyboard macro function", which differs from this
        /// default.
        /// </summary>
        public string LanKeyMacro = "Keyboard macro";
        public string LanBattery = "Battery power capacity";
        public string LanKeyWord1 = "Click the following Start button to set the combination keys function, after finish setting, click Stop to end the function setting.";
        public string LanKeyWord2 = "You can combine different modifier keys (ALT,CTRL,SHIFT,WIN, and ALT-Gr for some keyboards) with other standard keys such as letters and numbers in the keystroke assignment.";
        /// <summary>
        /// This differs from the built-in list entry at index 78, which has two spaces after the
        /// first sentence; that entry is read only for a loaded file that lacks this line.
        /// </summary>
        public string LanKeyWord = "Click Start to set combination keys function.Click Stop for finish setting.";

        public string LanVer = "Version:";
        public string LanHelp = "Help";

        public string LanPointWheel = "Scrolling Mode";       
        public string LanPointWheelOn = "Pointer";
        public string LanPointWheelOff = "Focus";
        /// <summary>
        /// The text holds three parts joined by '&amp;'. The built-in entry at index 84 starts with
        /// "Scrolling mode:" instead, and selectlan copies either one unchanged, separators
        /// included.
        /// </summary>
        public string LanPointWheelHelp = "Scrolling Mode&When you choose 'Pointer', the scrolling function will work at the window of pointer location.&When you choose 'Focus', the scrolling function will work at the window which is currently selected.";


        public string LanSetDPIsetting = "DPI setting";
        public string LanSetDefault = "Default";
        public string LanSetFirst = "1st level";
        public string LanSetSecond = "2nd level";
        public string LanSetThird = "3rd level";
        public string LanSetCurrent = "Current report rate";
        public string LanSetCharger = "Charger indicator ";
        public string LanSetOn = "On";
        public string LanSetOff = "Off";
        /// <summary>
        /// The built-in entry at index 94 ends with "gaming mode", so this shorter default appears
        /// only before any file loads.
        /// </summary>
        public string LanSetGame = "Settings are only valid for gaming";
        public string LanBasicCom = "Basic settings";
        public string LanAdvanceCom = "Advanced settings";


        /// <summary>
        /// These three texts have no built-in list entry. A loaded file can set them only through
        /// indices 97 to 99. A file with fewer lines leaves them as they were, because the padding
        /// in selectlan copies their current values back in.
        /// </summary>
        public string LanNotic = "Notice";
        public string LanComplete = "Setup Complete";
        public string LanRestoreOK = "Restore successfully";

        /// <summary>
        /// Loads the named language file and, on success, overwrites the texts by index. For
        /// example, lanCurrent "English" gives StartupPath\language\English.dat. Calling it again
        /// reloads from that state. A file reaching fewer indices falls back to whatever the list
        /// holds, so after a successful earlier load the fallback is that earlier file's list, not
        /// the English one.
        /// </summary>
        public void selectlan(string lanCurrent)
        {
            // The name is joined in as given, with no check that the file exists. How a missing
            // file is reported depends on LoadTxtFile, and this method treats only a null result
            // as failure.
            string strConfFile = Application.StartupPath + "\\language\\" + lanCurrent + ".dat";

            // The previous list is saved before it is overwritten because the padding below reads
            // fallback texts from it by index.
            List<string> builtIn = Languagecurrent;
            // The result is stored even when it is null.
            Languagecurrent = FileToData.LoadTxtFile(strConfFile);     
        
            // On null the method leaves every field, including LanAppName, at its current value.
            if (Languagecurrent != null)
            {
                // The app name comes from this literal and not from entry 0 of the file.
                LanAppName = "X300 Mouse";
                // A file with fewer than 100 lines takes the built-in text for each line it lacks,
                // and for lines 97 to 99, past the built-in list, the text the field holds.
                string[] notices = { LanNotic, LanComplete, LanRestoreOK };
                // Example: a file giving 90 entries gets indices 90 to 96 from builtIn[90..96] and
                // indices 97, 98 and 99 from notices[0], [1] and [2]. A file with 100 or more
                // entries skips the loop, and any entries past index 99 are never read. After
                // padding, every index from 1 to 99 below exists.
                for (int i = Languagecurrent.Count; i < 100; i++)
                    Languagecurrent.Add(i < builtIn.Count ? builtIn[i] : notices[i - 97]);
                // Positions are fixed. If one line is inserted or dropped in a language file,
                // every text after it moves into the neighbouring field.
                LanMLeft  = Languagecurrent[1];  LanMRight = Languagecurrent[2];  LanMMiddle = Languagecurrent[3];  LanMDClick = Languagecurrent[4];
                Lan4Key = Languagecurrent[5];  Lan5Key = Languagecurrent[6];  LanTLeft = Languagecurrent[7];  LanTRight = Languagecurrent[8];
                LanADFeature = Languagecurrent[9];

                LanALT = Languagecurrent[10];  LanCTRL = Languagecurrent[11];  LanSHIFT = Languagecurrent[12];  LanWIN = Languagecurrent[13];
                LanButtOff = Languagecurrent[14];  LanSetting = Languagecurrent[15];  LanCloseSetting = Languagecurrent[16]; LanDefault = Languagecurrent[17];
                LanReptRate = Languagecurrent[18];  LanDPI = Languagecurrent[19];  LanModeSwitch = Languagecurrent[20];  LanOffice = Languagecurrent[21];
                LanEnterainment = Languagecurrent[22]; LanChat = Languagecurrent[23];

                LanOK = Languagecurrent[24]; LanCancel = Languagecurrent[25];  LanApply = Languagecurrent[26];
                LanOpen = Languagecurrent[27]; LanExit = Languagecurrent[28];

                LanSetupADFeature = Languagecurrent[29];
                LanStart = Languagecurrent[30]; LanEnd = Languagecurrent[31];  LanByTime = Languagecurrent[32];

                LanBasicComm = Languagecurrent[33];  LanClip = Languagecurrent[34]; LanCopy = Languagecurrent[35];  LanPaste = Languagecurrent[36];
                LanDelete = Languagecurrent[37]; LanRevoke = Languagecurrent[38]; LanAll = Languagecurrent[39]; LanSearch = Languagecurrent[40];
                LanNew = Languagecurrent[41]; LanPrint = Languagecurrent[42]; LanSave = Languagecurrent[43];

                LanAddiComm = Languagecurrent[44];
                LanExchWindow = Languagecurrent[45];  LanCloseWindow = Languagecurrent[46];  
                LanResManage = Languagecurrent[47];  LanRun = Languagecurrent[48];  LanShowDesktop = Languagecurrent[49];
                LanZoomin = Languagecurrent[50];  LanZoomOut = Languagecurrent[51];

                LanMediaFunction = Languagecurrent[52];
                LanMPlay = Languagecurrent[53];  LanMStop = Languagecurrent[54];  LanMPre = Languagecurrent[55];  LanMNext = Languagecurrent[56];
                LanMVoumeup = Languagecurrent[57];  LanMVoumedown = Languagecurrent[58];  LanMMute = Languagecurrent[59];



                LanSenseSetting = Languagecurrent[60];
                LanXaxis = Languagecurrent[61];  LanYaxis = Languagecurrent[62];  LanSense = Languagecurrent[63];  LanXYaxisAdj = Languagecurrent[64];
                LanTotalAdj = Languagecurrent[65];  LanPointSpeed = Languagecurrent[66];  LanVerticalWhe = Languagecurrent[67];  LanLevelWheelNum = Languagecurrent[68];
                LanFast = Languagecurrent[69];  LanSlow = Languagecurrent[70];  LanTestSpeed = Languagecurrent[71];

                LanCanFindM = Languagecurrent[72] ;
                LanCanFindM2 = Languagecurrent[73] ;

                LanKeyMacro = Languagecurrent[74];
                LanBattery = Languagecurrent[75];
                // Indices 76 to 78 are the three instruction texts for the combination-key setup.
                // The one at 78 goes to LanKeyWord.
                LanKeyWord1 = Languagecurrent[76];
                LanKeyWord2 = Languagecurrent[77];
                LanKeyWord = Languagecurrent[78];

                LanVer = Languagecurrent[79];
                LanHelp = Languagecurrent[80];

                // Index 81 is the heading of the scroll-mode option. Indices 82 and 83 are its two
                // choices, and index 84 is the help text.
                LanPointWheel = Languagecurrent[81];         
                LanPointWheelOn = Languagecurrent[82];
                LanPointWheelOff = Languagecurrent[83];
                LanPointWheelHelp = Languagecurrent[84];


                // Indices 85 to 96 are the last ones that have a built-in fallback. They cover DPI
                // levels, report rate, charger indicator, on and off, and the settings headings.
                LanSetDPIsetting = Languagecurrent[85];
                LanSetDefault = Languagecurrent[86];
                LanSetFirst = Languagecurrent[87];
                LanSetSecond = Languagecurrent[88];
                LanSetThird = Languagecurrent[89];
                LanSetCurrent = Languagecurrent[90];
                LanSetCharger = Languagecurrent[91];
                LanSetOn = Languagecurrent[92];
                LanSetOff = Languagecurrent[93];
                LanSetGame = Languagecurrent[94];
                LanBasicCom = Languagecurrent[95];
                LanAdvanceCom = Languagecurrent[96];



                // Indices 97 to 99 come after the last built-in entry at index 96; the English list
                // has no text for them.
                LanNotic = Languagecurrent[97];
                // When the file itself stops before these indices, each of them gets its own
                // previous value back through the padding loop.
                LanComplete = Languagecurrent[98];
                LanRestoreOK = Languagecurrent[99];
                

            }
        }
    }
}
