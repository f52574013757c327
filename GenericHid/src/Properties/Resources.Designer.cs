namespace GenericHid.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() { }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GenericHid.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap Advancebtn_adoff
        {
            get
            {
                object obj = ResourceManager.GetObject("Advancebtn_adoff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Advancebtn_adon
        {
            get
            {
                object obj = ResourceManager.GetObject("Advancebtn_adon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Advancebtn_baoff
        {
            get
            {
                object obj = ResourceManager.GetObject("Advancebtn_baoff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Advancebtn_baon
        {
            get
            {
                object obj = ResourceManager.GetObject("Advancebtn_baon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Advanced
        {
            get
            {
                object obj = ResourceManager.GetObject("Advanced", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Advanced_L
        {
            get
            {
                object obj = ResourceManager.GetObject("Advanced_L", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap AdvancedTitle
        {
            get
            {
                object obj = ResourceManager.GetObject("AdvancedTitle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap apple
        {
            get
            {
                object obj = ResourceManager.GetObject("apple", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon batteryIco0
        {
            get
            {
                object obj = ResourceManager.GetObject("batteryIco0", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon batteryIco100
        {
            get
            {
                object obj = ResourceManager.GetObject("batteryIco100", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon batteryIco20
        {
            get
            {
                object obj = ResourceManager.GetObject("batteryIco20", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon batteryIco40
        {
            get
            {
                object obj = ResourceManager.GetObject("batteryIco40", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon batteryIco60
        {
            get
            {
                object obj = ResourceManager.GetObject("batteryIco60", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon batteryIco80
        {
            get
            {
                object obj = ResourceManager.GetObject("batteryIco80", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap battLogo0
        {
            get
            {
                object obj = ResourceManager.GetObject("battLogo0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap battLogo100
        {
            get
            {
                object obj = ResourceManager.GetObject("battLogo100", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap battLogo20
        {
            get
            {
                object obj = ResourceManager.GetObject("battLogo20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap battLogo40
        {
            get
            {
                object obj = ResourceManager.GetObject("battLogo40", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap battLogo60
        {
            get
            {
                object obj = ResourceManager.GetObject("battLogo60", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap battLogo80
        {
            get
            {
                object obj = ResourceManager.GetObject("battLogo80", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn10
        {
            get
            {
                object obj = ResourceManager.GetObject("btn10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn10sense
        {
            get
            {
                object obj = ResourceManager.GetObject("btn10sense", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn4
        {
            get
            {
                object obj = ResourceManager.GetObject("btn4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn4sense
        {
            get
            {
                object obj = ResourceManager.GetObject("btn4sense", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn4sense1
        {
            get
            {
                object obj = ResourceManager.GetObject("btn4sense1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn5
        {
            get
            {
                object obj = ResourceManager.GetObject("btn5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn5sense
        {
            get
            {
                object obj = ResourceManager.GetObject("btn5sense", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn5sense1
        {
            get
            {
                object obj = ResourceManager.GetObject("btn5sense1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn6
        {
            get
            {
                object obj = ResourceManager.GetObject("btn6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn6sense
        {
            get
            {
                object obj = ResourceManager.GetObject("btn6sense", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn6sense1
        {
            get
            {
                object obj = ResourceManager.GetObject("btn6sense1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn7
        {
            get
            {
                object obj = ResourceManager.GetObject("btn7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn7sense
        {
            get
            {
                object obj = ResourceManager.GetObject("btn7sense", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn7sense1
        {
            get
            {
                object obj = ResourceManager.GetObject("btn7sense1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn8
        {
            get
            {
                object obj = ResourceManager.GetObject("btn8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn8sense
        {
            get
            {
                object obj = ResourceManager.GetObject("btn8sense", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn9
        {
            get
            {
                object obj = ResourceManager.GetObject("btn9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn9sense
        {
            get
            {
                object obj = ResourceManager.GetObject("btn9sense", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btnMiddle
        {
            get
            {
                object obj = ResourceManager.GetObject("btnMiddle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btnMiddleSense
        {
            get
            {
                object obj = ResourceManager.GetObject("btnMiddleSense", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btnMiddleSense1
        {
            get
            {
                object obj = ResourceManager.GetObject("btnMiddleSense1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap cancel
        {
            get
            {
                object obj = ResourceManager.GetObject("cancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap game
        {
            get
            {
                object obj = ResourceManager.GetObject("game", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap gamemode
        {
            get
            {
                object obj = ResourceManager.GetObject("gamemode", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon Icon1
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap M
        {
            get
            {
                object obj = ResourceManager.GetObject("M", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OK
        {
            get
            {
                object obj = ResourceManager.GetObject("OK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap picButton1
        {
            get
            {
                object obj = ResourceManager.GetObject("picButton1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap picButton1_s
        {
            get
            {
                object obj = ResourceManager.GetObject("picButton1_s", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap picButton2
        {
            get
            {
                object obj = ResourceManager.GetObject("picButton2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap picButton2_s
        {
            get
            {
                object obj = ResourceManager.GetObject("picButton2_s", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap picButton3
        {
            get
            {
                object obj = ResourceManager.GetObject("picButton3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap picButton3_s
        {
            get
            {
                object obj = ResourceManager.GetObject("picButton3_s", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap picButton4
        {
            get
            {
                object obj = ResourceManager.GetObject("picButton4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap picButton4_s
        {
            get
            {
                object obj = ResourceManager.GetObject("picButton4_s", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap picButton5
        {
            get
            {
                object obj = ResourceManager.GetObject("picButton5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap picButton5_s
        {
            get
            {
                object obj = ResourceManager.GetObject("picButton5_s", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Radiobotton
        {
            get
            {
                object obj = ResourceManager.GetObject("Radiobotton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RadioBtnBack
        {
            get
            {
                object obj = ResourceManager.GetObject("RadioBtnBack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap restore
        {
            get
            {
                object obj = ResourceManager.GetObject("restore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap set_up
        {
            get
            {
                object obj = ResourceManager.GetObject("set_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap setup
        {
            get
            {
                object obj = ResourceManager.GetObject("setup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap setupbmp
        {
            get
            {
                object obj = ResourceManager.GetObject("setupbmp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap setupTitle
        {
            get
            {
                object obj = ResourceManager.GetObject("setupTitle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap setupTL
        {
            get
            {
                object obj = ResourceManager.GetObject("setupTL", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap setupTR
        {
            get
            {
                object obj = ResourceManager.GetObject("setupTR", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap war
        {
            get
            {
                object obj = ResourceManager.GetObject("war", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Warring
        {
            get
            {
                object obj = ResourceManager.GetObject("Warring", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap WarringB
        {
            get
            {
                object obj = ResourceManager.GetObject("WarringB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
