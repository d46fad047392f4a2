namespace Zider.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("G")]
        public global::Microsoft.Xna.Framework.Input.Keys GridToggleKey {
            get {
                return ((global::Microsoft.Xna.Framework.Input.Keys)(this["GridToggleKey"]));
            }
            set {
                this["GridToggleKey"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Back")]
        public global::Microsoft.Xna.Framework.Input.Keys FullScreenToggleKey {
            get {
                return ((global::Microsoft.Xna.Framework.Input.Keys)(this["FullScreenToggleKey"]));
            }
            set {
                this["FullScreenToggleKey"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("W")]
        public global::Microsoft.Xna.Framework.Input.Keys PanUpKey {
            get {
                return ((global::Microsoft.Xna.Framework.Input.Keys)(this["PanUpKey"]));
            }
            set {
                this["PanUpKey"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("S")]
        public global::Microsoft.Xna.Framework.Input.Keys PanDownKey {
            get {
                return ((global::Microsoft.Xna.Framework.Input.Keys)(this["PanDownKey"]));
            }
            set {
                this["PanDownKey"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("A")]
        public global::Microsoft.Xna.Framework.Input.Keys PanLeftKey {
            get {
                return ((global::Microsoft.Xna.Framework.Input.Keys)(this["PanLeftKey"]));
            }
            set {
                this["PanLeftKey"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("D")]
        public global::Microsoft.Xna.Framework.Input.Keys PanRightKey {
            get {
                return ((global::Microsoft.Xna.Framework.Input.Keys)(this["PanRightKey"]));
            }
            set {
                this["PanRightKey"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Home")]
        public global::Microsoft.Xna.Framework.Input.Keys ResetCameraKey {
            get {
                return ((global::Microsoft.Xna.Framework.Input.Keys)(this["ResetCameraKey"]));
            }
            set {
                this["ResetCameraKey"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("F1")]
        public global::Microsoft.Xna.Framework.Input.Keys SaveMapKey {
            get {
                return ((global::Microsoft.Xna.Framework.Input.Keys)(this["SaveMapKey"]));
            }
            set {
                this["SaveMapKey"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GridVisible {
            get {
                return ((bool)(this["GridVisible"]));
            }
            set {
                this["GridVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StandardMousePointer {
            get {
                return ((string)(this["StandardMousePointer"]));
            }
            set {
                this["StandardMousePointer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public byte DefaultGridColorR {
            get {
                return ((byte)(this["DefaultGridColorR"]));
            }
            set {
                this["DefaultGridColorR"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255")]
        public byte DefaultGridColorA {
            get {
                return ((byte)(this["DefaultGridColorA"]));
            }
            set {
                this["DefaultGridColorA"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255")]
        public byte DefaultGridColorB {
            get {
                return ((byte)(this["DefaultGridColorB"]));
            }
            set {
                this["DefaultGridColorB"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public byte DefaultGridColorG {
            get {
                return ((byte)(this["DefaultGridColorG"]));
            }
            set {
                this["DefaultGridColorG"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255")]
        public byte DefaultMapBorderColorR {
            get {
                return ((byte)(this["DefaultMapBorderColorR"]));
            }
            set {
                this["DefaultMapBorderColorR"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255")]
        public byte DefaultMapBorderColorA {
            get {
                return ((byte)(this["DefaultMapBorderColorA"]));
            }
            set {
                this["DefaultMapBorderColorA"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public byte DefaultBackgroundColorB {
            get {
                return ((byte)(this["DefaultBackgroundColorB"]));
            }
            set {
                this["DefaultBackgroundColorB"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public byte DefaultBackgroundColorG {
            get {
                return ((byte)(this["DefaultBackgroundColorG"]));
            }
            set {
                this["DefaultBackgroundColorG"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public byte DefaultBackgroundColorR {
            get {
                return ((byte)(this["DefaultBackgroundColorR"]));
            }
            set {
                this["DefaultBackgroundColorR"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public byte DefaultMapBorderColorG {
            get {
                return ((byte)(this["DefaultMapBorderColorG"]));
            }
            set {
                this["DefaultMapBorderColorG"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public byte DefaultMapBorderColorB {
            get {
                return ((byte)(this["DefaultMapBorderColorB"]));
            }
            set {
                this["DefaultMapBorderColorB"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool MapBoundaryVisible {
            get {
                return ((bool)(this["MapBoundaryVisible"]));
            }
            set {
                this["MapBoundaryVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("B")]
        public global::Microsoft.Xna.Framework.Input.Keys MapBoundsToggleKey {
            get {
                return ((global::Microsoft.Xna.Framework.Input.Keys)(this["MapBoundsToggleKey"]));
            }
            set {
                this["MapBoundsToggleKey"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultNoTexture {
            get {
                return ((string)(this["DefaultNoTexture"]));
            }
            set {
                this["DefaultNoTexture"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public int DefaultMapHeight {
            get {
                return ((int)(this["DefaultMapHeight"]));
            }
            set {
                this["DefaultMapHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("40")]
        public int DefaultMapWidth {
            get {
                return ((int)(this["DefaultMapWidth"]));
            }
            set {
                this["DefaultMapWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("16")]
        public float DefaultBlockHeight {
            get {
                return ((float)(this["DefaultBlockHeight"]));
            }
            set {
                this["DefaultBlockHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("16")]
        public float DefaultBlockWidth {
            get {
                return ((float)(this["DefaultBlockWidth"]));
            }
            set {
                this["DefaultBlockWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DefaultPointerHotspotY {
            get {
                return ((int)(this["DefaultPointerHotspotY"]));
            }
            set {
                this["DefaultPointerHotspotY"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        public int DefaultPointerHotspotX {
            get {
                return ((int)(this["DefaultPointerHotspotX"]));
            }
            set {
                this["DefaultPointerHotspotX"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("OemTilde")]
        public global::Microsoft.Xna.Framework.Input.Keys ConsoleKeyToggle {
            get {
                return ((global::Microsoft.Xna.Framework.Input.Keys)(this["ConsoleKeyToggle"]));
            }
            set {
                this["ConsoleKeyToggle"] = value;
            }
        }
    }
}
