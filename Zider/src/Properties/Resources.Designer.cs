using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Zider.Properties
{
    /// <summary>
    /// Strongly typed access to the localized strings of the program.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Zider.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static string Get(string key)
        {
            return ResourceManager.GetString(key, resourceCulture);
        }

        internal static string BackgroundColor { get { return Get("BackgroundColor"); } }
        internal static string BlockSize { get { return Get("BlockSize"); } }
        internal static string ButtonTextures { get { return Get("ButtonTextures"); } }
        internal static string CMD_editor { get { return Get("CMD_editor"); } }
        internal static string CMD_fullscreen { get { return Get("CMD_fullscreen"); } }
        internal static string CMD_gridstyle { get { return Get("CMD_gridstyle"); } }
        internal static string CMD_loadmap { get { return Get("CMD_loadmap"); } }
        internal static string CMD_quit { get { return Get("CMD_quit"); } }
        internal static string CMD_savemap { get { return Get("CMD_savemap"); } }
        internal static string CMD_showbounds { get { return Get("CMD_showbounds"); } }
        internal static string CMD_showgrid { get { return Get("CMD_showgrid"); } }
        internal static string Console { get { return Get("Console"); } }
        internal static string ConsoleFont { get { return Get("ConsoleFont"); } }
        internal static string CouldNotDeciferCharacterEntry { get { return Get("CouldNotDeciferCharacterEntry"); } }
        internal static string CouldNotFindBTW { get { return Get("CouldNotFindBTW"); } }
        internal static string CouldNotFindNamedElement { get { return Get("CouldNotFindNamedElement"); } }
        internal static string CouldNotFindWidget { get { return Get("CouldNotFindWidget"); } }
        internal static string CouldNotSaveFileName { get { return Get("CouldNotSaveFileName"); } }
        internal static string DefaultFont { get { return Get("DefaultFont"); } }
        internal static string DirectoryNameDoesNotExist { get { return Get("DirectoryNameDoesNotExist"); } }
        internal static string Done { get { return Get("Done"); } }
        internal static string DottedPause { get { return Get("DottedPause"); } }
        internal static string ExecutingGameScript { get { return Get("ExecutingGameScript"); } }
        internal static string FileDoesNotExist { get { return Get("FileDoesNotExist"); } }
        internal static string FileIsNotAValidGameFile { get { return Get("FileIsNotAValidGameFile"); } }
        internal static string FileIsNotAValidMapFile { get { return Get("FileIsNotAValidMapFile"); } }
        internal static string GameDescription { get { return Get("GameDescription"); } }
        internal static string GameTitle { get { return Get("GameTitle"); } }
        internal static string InitComponents { get { return Get("InitComponents"); } }
        internal static string InvalidBlockType { get { return Get("InvalidBlockType"); } }
        internal static string InvalidFileChars { get { return Get("InvalidFileChars"); } }
        internal static string InvalidPathChars { get { return Get("InvalidPathChars"); } }
        internal static string LoadingDesktopWidgets { get { return Get("LoadingDesktopWidgets"); } }
        internal static string LoadingFile { get { return Get("LoadingFile"); } }
        internal static string MapBoundsKey { get { return Get("MapBoundsKey"); } }
        internal static string MapNotInMapList { get { return Get("MapNotInMapList"); } }
        internal static string MapSize { get { return Get("MapSize"); } }
        internal static string MapTitle { get { return Get("MapTitle"); } }
        internal static string MissingNamedElement { get { return Get("MissingNamedElement"); } }
        internal static string NamedElement { get { return Get("NamedElement"); } }
        internal static string NoTexture { get { return Get("NoTexture"); } }
        internal static string NumberOfMaps { get { return Get("NumberOfMaps"); } }
        internal static string NumberOfTexturesLoaded { get { return Get("NumberOfTexturesLoaded"); } }
        internal static string ParsingBlocks { get { return Get("ParsingBlocks"); } }
        internal static string ParsingTextures { get { return Get("ParsingTextures"); } }
        internal static string ProcessingScript { get { return Get("ProcessingScript"); } }
        internal static string RKEY { get { return Get("RKEY"); } }
        internal static string SavedFile { get { return Get("SavedFile"); } }
        internal static string SaveNotSucsessfull { get { return Get("SaveNotSucsessfull"); } }
        internal static string SaveSucsessfull { get { return Get("SaveSucsessfull"); } }
        internal static string SavingBlocks { get { return Get("SavingBlocks"); } }
        internal static string SavingFile { get { return Get("SavingFile"); } }
        internal static string SavingMapHeader { get { return Get("SavingMapHeader"); } }
        internal static string SavingTextures { get { return Get("SavingTextures"); } }
        internal static string ScriptComment { get { return Get("ScriptComment"); } }
        internal static string ScriptLoaded { get { return Get("ScriptLoaded"); } }
        internal static string ScriptProcessed { get { return Get("ScriptProcessed"); } }
        internal static string SourceFile { get { return Get("SourceFile"); } }
        internal static string StartingMap { get { return Get("StartingMap"); } }
        internal static string TextureNotFoundWithKey { get { return Get("TextureNotFoundWithKey"); } }
        internal static string ValueIsNotColor { get { return Get("ValueIsNotColor"); } }
        internal static string ValueIsNotFloat { get { return Get("ValueIsNotFloat"); } }
        internal static string ValueIsNotInteger { get { return Get("ValueIsNotInteger"); } }
        internal static string WhiteTexture { get { return Get("WhiteTexture"); } }
        internal static string XML_a { get { return Get("XML_a"); } }
        internal static string XML_b { get { return Get("XML_b"); } }
        internal static string XML_backgroundcolor { get { return Get("XML_backgroundcolor"); } }
        internal static string XML_block { get { return Get("XML_block"); } }
        internal static string XML_blockheight { get { return Get("XML_blockheight"); } }
        internal static string XML_blocks { get { return Get("XML_blocks"); } }
        internal static string XML_blockwidth { get { return Get("XML_blockwidth"); } }
        internal static string XML_c { get { return Get("XML_c"); } }
        internal static string XML_char { get { return Get("XML_char"); } }
        internal static string XML_color { get { return Get("XML_color"); } }
        internal static string XML_description { get { return Get("XML_description"); } }
        internal static string XML_family { get { return Get("XML_family"); } }
        internal static string XML_file { get { return Get("XML_file"); } }
        internal static string XML_font { get { return Get("XML_font"); } }
        internal static string XML_g { get { return Get("XML_g"); } }
        internal static string XML_game { get { return Get("XML_game"); } }
        internal static string XML_height { get { return Get("XML_height"); } }
        internal static string XML_map { get { return Get("XML_map"); } }
        internal static string XML_mapheight { get { return Get("XML_mapheight"); } }
        internal static string XML_maps { get { return Get("XML_maps"); } }
        internal static string XML_mapwidth { get { return Get("XML_mapwidth"); } }
        internal static string XML_name { get { return Get("XML_name"); } }
        internal static string XML_r { get { return Get("XML_r"); } }
        internal static string XML_script { get { return Get("XML_script"); } }
        internal static string XML_scriptfile { get { return Get("XML_scriptfile"); } }
        internal static string XML_sourceheight { get { return Get("XML_sourceheight"); } }
        internal static string XML_sourceleft { get { return Get("XML_sourceleft"); } }
        internal static string XML_sourcetop { get { return Get("XML_sourcetop"); } }
        internal static string XML_sourcewidth { get { return Get("XML_sourcewidth"); } }
        internal static string XML_startmap { get { return Get("XML_startmap"); } }
        internal static string XML_text { get { return Get("XML_text"); } }
        internal static string XML_textalignment { get { return Get("XML_textalignment"); } }
        internal static string XML_texture { get { return Get("XML_texture"); } }
        internal static string XML_textures { get { return Get("XML_textures"); } }
        internal static string XML_title { get { return Get("XML_title"); } }
        internal static string XML_type { get { return Get("XML_type"); } }
        internal static string XML_u { get { return Get("XML_u"); } }
        internal static string XML_v { get { return Get("XML_v"); } }
        internal static string XML_width { get { return Get("XML_width"); } }
        internal static string XML_x { get { return Get("XML_x"); } }
        internal static string XML_y { get { return Get("XML_y"); } }
    }
}
