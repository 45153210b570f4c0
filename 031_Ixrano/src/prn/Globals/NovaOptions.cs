/*
 * Holds the option key names and numeric option values used with the PDF printer's options object.
 * Each string is passed as the key to calls such as SetOptionLong2 or SetOptionString2, as
 * PdfPrinter.configureForPdfPrintout does. Each int is a value to pass for one of those keys. The
 * members are static and assignable, so reading them needs no instance, and any assignment changes
 * what every later caller sends.
 */
using System;

namespace prn.Globals
{
    internal class NovaOptions
    {
        /// <summary>
        /// Every member is static, so an instance carries no state.
        /// </summary>
        public NovaOptions() {}

        // ==================================================================================
        // General Options
        // ==================================================================================
        public static string NOVAPDF_CURRENT_PROFILE	= "ActiveProfile";	
        /// <summary>
        /// This is not itself a key: PdfPrinter passes it as the profile name to SetActiveProfile2
        /// and to every option setter, so changing it moves all those settings to another profile.
        /// </summary>
        public static string PDF_DEFAULT_PROFILE_NAME	= "Default Profile";

        /// <summary>
        /// The string value, not the field name, is what reaches the options object, so a field can
        /// be renamed freely while its text must keep the exact spelling and spacing of the key.
        /// </summary>
        public static string NOVAPDF_ASK_SAVE_PROFILE 	= "AskSaveProfile";	
        public static string NOVAPDF_PAPER_OVERRIDE 		= "OverridePaper";	
        public static string NOVAPDF_SILENT_PRINT 		= "SilentPrint";	
        public static string NOVAPDF_PROFILE_ALLOWCHANGE 	= "AllowChangeProfile";	
        public static string NOVAPDF_PUBLIC_PROFILE 		= "PublicProfile";	
        public static string NOVAPDF_PDF_VERSION 		= "PDFVersion";	
        public static string NOVAPDF_PROPAGATE_DEFAULT 	= "PropagateDefaultProfile";	
        public static string NOVAPDF_SHOW_PRIVATE 		= "ShowPrivateProfiles";

        // ==================================================================================
        // Compression options
        // ==================================================================================
        public static int COMPRESS_METHOD_ZIP             = 0;
        /// <summary>
        /// These are integer values for the compression method keys below. They start at 0, and the
        /// same numbers recur in other groups, so an int means something only next to its key; for
        /// example, 1 is both COMPRESS_METHOD_JPEG and FILE_CONFLICT_STRATEGY_AUTONUMBER_NEW.
        /// </summary>
        public static int COMPRESS_METHOD_JPEG            = 1;

        /// <summary>
        /// PdfPrinter sets this key to 1 on the profile named by PDF_DEFAULT_PROFILE_NAME.
        /// </summary>
        public static string NOVAPDF_USE_TEXT_COMPRESSION 	= "Use Text Compression";	
        public static string NOVAPDF_USE_IMAGE_COMPRESSION 	= "Use Image Compression";	
        public static string NOVAPDF_USE_MONOCHROME_COMPRESSION = "Use Monochrome Image Compression";	
        public static string NOVAPDF_TEXT_COMPRESSION_METHOD 	= "Text Compression Method";	
        public static string NOVAPDF_TEXT_COMPRESSION_LEVEL 	= "Text Compression Level";	
        public static string NOVAPDF_IMAGE_COMPRESSION_METHOD 	= "Image Compression Method";	
        public static string NOVAPDF_IMAGE_COMPRESSION_LEVEL 	= "Image Compression Level";	
        public static string NOVAPDF_MONOCHROME_COMPRESSION_METHOD = "Monochrome Compression Method";	
        public static string NOVAPDF_MONOCHROME_COMPRESSION_LEVEL = "Monochrome Compression Level";	

        public static string NOVAPDF_IMAGE_OPTIMIZATION = "Image Optimization";	
        public static string NOVAPDF_USE_INDEXED_COMPRESSION = "Use Indexed Image Compression";	
        public static string NOVAPDF_INDEXED_COMPRESSION_METHOD = "Indexed Compression Method";	
        public static string NOVAPDF_INDEXED_COMPRESSION_LEVEL = "Indexed Compression Level";	
        public static string NOVAPDF_CORRECT_LINE_WIDTHS 	= "Correct Line Widths";	
        public static string NOVAPDF_CORRECT_FILL_COLORS 	= "Correct Fill Colors";	

        // Graphics downsampling & conversion options

        public static string NOVAPDF_GR_DOWNSMPL_HIGH			= "Downsample High Color Img";	
        /// <summary>
        /// These keys come in sets of three per image kind (high color, indexed, monochrome): an on
        /// key, a DPI key and a type key.
        /// </summary>
        public static string NOVAPDF_GR_DOSMPL_H_DPI			= "Downsample High Color Img DPI";	
        public static string NOVAPDF_GR_DOSMPL_H_TYPE			= "Downsample High Color Img Type";	
        public static string NOVAPDF_GR_DOWNSMPL_IND			= "Downsample Indexed Img";	
        public static string NOVAPDF_GR_DOSMPL_I_DPI			= "Downsample Indexed Img DPI";	
        public static string NOVAPDF_GR_DOSMPL_I_TYPE			= "Downsample Indexed Img Type";	
        public static string NOVAPDF_GR_DOWNSMPL_MONO			= "Downsample Monochrome Img";	
        public static string NOVAPDF_GR_DOSMPL_M_DPI			= "Downsample Monochrome Img DPI";	
        public static string NOVAPDF_GR_DOSMPL_M_TYPE			= "Downsample Monochrome Img Type";	
        public static string NOVAPDF_GR_CONVERT_HIGH			= "Convert High Color Img";	
        public static string NOVAPDF_GR_CONVERT_IND			= "Convert Indexed Img";	
        public static string NOVAPDF_GR_CONVTYPE_HIGH			= "Convert High Color Img Type";	
        public static string NOVAPDF_GR_DITHERMONO_HIGH		= "Dither High Color Img";	
        public static string NOVAPDF_GR_DITMONO_H_TYPE		= "Dither High Color Img Method";	
        public static string NOVAPDF_GR_CONVTYPE_IND			= "Convert Indexed Img Type";	
        public static string NOVAPDF_GR_DITHERMONO_IND		= "Dither Indexed Img";	
        public static string NOVAPDF_GR_DITMONO_I_TYPE		= "Dither Indexed Img Method";	
        public static string NOVAPDF_GR_CONVERT_TEXT			= "Convert Text and Graphics";	
        public static string NOVAPDF_GR_CONVTYPE_TEXT			= "Convert Text and Graphics Type";	
        public static string NOVAPDF_GR_MONOTEXT_TRASH		= "Convert Monochrome Text Trashold";	
        public static string NOVAPDF_GR_MONOHIGH_TRASH		= "Convert High Color Img Trashold";	
        public static string NOVAPDF_GR_MONOIND_TRASH			= "Convert Indexed Img Trashold";	
        public static string NOVAPDF_GR_CONFIGURATION			= "Graphics Configuration";	

        
        // ==================================================================================
        // Info Options
        // ==================================================================================
        public static string NOVAPDF_INFO_AUTHOR				= "Document Author";	
        /// <summary>
        /// Text keys such as author and title sit beside page layout, mode and magnification keys
        /// whose names match the PAGE_LAY, PAGE_MODE and PAGE_MAGN value groups further down.
        /// </summary>
        public static string NOVAPDF_INFO_CREATOR				= "Document Creator";	
        public static string NOVAPDF_INFO_KEYWORDS			= "Document Keywords";	
        public static string NOVAPDF_INFO_SUBJECT				= "Document Subject";	
        public static string NOVAPDF_INFO_TITLE				= "Document Title";	
        public static string NOVAPDF_INFO_PAGE_LAYOUT			= "Document Page Layout";	
        public static string NOVAPDF_INFO_PAGE_MODE			= "Document Page Mode";	
        public static string NOVAPDF_INFO_PAGE_NUMBER			= "Document Page Number";	
        public static string NOVAPDF_INFO_PAGE_MAGN_TYPE		= "Document Page Magnification";	
        public static string NOVAPDF_INFO_PAGE_MAGN_PERCENT	= "Document Magnification Percent";	

        // creation date

        public static string NOVAPDF_INFO_CREATION_DAY		= "Document Creation Day";	
        /// <summary>
        /// The creation date is split into six keys, one per field from day to second, listed as
        /// day, year, month. The field order here has no effect, since each field is a separate
        /// key.
        /// </summary>
        public static string NOVAPDF_INFO_CREATION_YEAR		= "Document Creation Year";	
        public static string NOVAPDF_INFO_CREATION_MONTH		= "Document Creation Month";	
        public static string NOVAPDF_INFO_CREATION_HOUR		= "Document Creation Hour";	
        public static string NOVAPDF_INFO_CREATION_MINUTE		= "Document Creation Minute";	
        public static string NOVAPDF_INFO_CREATION_SECOND		= "Document Creation Second";	

        // modify date

        public static string NOVAPDF_INFO_MODIFY_DAY			= "Document Modify Day";
        /// <summary>
        /// The modify date uses the same six-part split as the creation date.
        /// </summary>
        public static string NOVAPDF_INFO_MODIFY_YEAR			= "Document Modify Year";
        public static string NOVAPDF_INFO_MODIFY_MONTH		= "Document Modify Month";
        public static string NOVAPDF_INFO_MODIFY_HOUR			= "Document Modify Hour";
        public static string NOVAPDF_INFO_MODIFY_MINUTE		= "Document Modify Minute";
        public static string NOVAPDF_INFO_MODIFY_SECOND		= "Document Modify Second";

        // ==================================================================================
        // Security Options
        // ==================================================================================
        public static int SECURITY_40BITS = 1;
        /// <summary>
        /// SECURITY_40BITS, just above, is the only int in this group; the rest are keys for
        /// permission flags, the two passwords and the level.
        /// </summary>
        public static string NOVAPDF_SEC_PRINT 				= "AllowPrint";
        public static string NOVAPDF_SEC_MODIFY 				= "AllowModify";
        public static string NOVAPDF_SEC_COPYEX 				= "AllowCopyExtract";
        public static string NOVAPDF_SEC_ANNOTF 				= "AllowAnnotForms";
        public static string NOVAPDF_SEC_FILLF3 				= "AllowFillFormsRev3";
        public static string NOVAPDF_SEC_EXTR3 				= "AllowExtractRev3";
        public static string NOVAPDF_SEC_MODIFY3 				= "AllowModPagesRev3";
        public static string NOVAPDF_SEC_PRINT3 				= "AllowPrintRev3";
        public static string NOVAPDF_SEC_USER 				= "User Password";
        public static string NOVAPDF_SEC_OWNER 				= "Owner Password";
        public static string NOVAPDF_SEC_LEVEL 				= "Level";

        // ==================================================================================
        // PDF Fonts embedding options
        // ==================================================================================
        public static string NOVAPDF_EMBED_ALL_FONTS			= "Embed All Fonts";	
        /// <summary>
        /// Embedding keys come in pairs: a Use key for each font list, next to the key that holds
        /// that list itself.
        /// </summary>
        public static string NOVAPDF_EMBED_FONT_SUBSET		= "Embed Font Subset";	
        public static string NOVAPDF_USE_ALWAYS_EMBED_FONTS_LIST	= "Use Embed Fonts List";	
        public static string NOVAPDF_USE_NEVER_EMBED_FONTS_LIST	= "Use Never Embed Fonts List";	
        public static string NOVAPDF_ALWAYS_EMBED_FONTS_LIST	= "Always Embed Fonts List";	
        public static string NOVAPDF_NEVER_EMBED_FONTS_LIST	= "Never Embed Fonts List";	

        // ==================================================================================
        // Output Options
        // ==================================================================================
        public static string NOVAPDF_SAVE_PROMPT				= "Prompt Save Dialog";	
        /// <summary>
        /// PdfPrinter sets this key to the folder it is given and the next key to the file name,
        /// both with SetOptionString2, after setting the save prompt key above to 0.
        /// </summary>
        public static string NOVAPDF_SAVE_FOLDER				= "Save Folder";	
        public static string NOVAPDF_SAVE_FILE				= "Save File";	
        public static string NOVAPDF_SAVE_CONFLICT_STRATEGY	= "File Conflict Strategy";
        /// <summary>
        /// The text sent for this field is Save Local, which does not follow the field name.
        /// </summary>
        public static string NOVAPDF_SAVE_DESTINATION			= "Save Local";	
        public static string NOVAPDF_SAVE_FOLDER_ASK			= "Save Folder Ask";	
        public static string NOVAPDF_SAVE_FILE_ASK			= "Save File Ask";	
        /// <summary>
        /// PdfPrinter sets this key to 0.
        /// </summary>
        public static string NOVAPDF_ACTION_OPEN_DOCUMENT		= "Post Save Open";	
        public static string NOVAPDF_ACTION_USE_DEFAULT_VIEWER 	= "Use Default Viewer";	
        public static string NOVAPDF_ACTION_APPLICATION		= "Action Application";	
        public static string NOVAPDF_ACTION_ARGUMENTS			= "Action Arguments";	
    
        // file name conflict
        public static int FILE_CONFLICT_STRATEGY_PROMPT				= 0;
        /// <summary>
        /// The FILE_CONFLICT_STRATEGY values run from 0 to 4 in the order listed; PdfPrinter passes
        /// AUTONUMBER_NEW (1) for NOVAPDF_SAVE_CONFLICT_STRATEGY.
        /// </summary>
        public static int FILE_CONFLICT_STRATEGY_AUTONUMBER_NEW		= 1;
        public static int FILE_CONFLICT_STRATEGY_APPEND_DATE			= 2;
        public static int FILE_CONFLICT_STRATEGY_OVERWRITE				= 3;
        public static int FILE_CONFLICT_STRATEGY_AUTONUMBER_EXIST		= 4;

        // page layout
        public static int PAGE_LAY_CONTINOUS          =1;
        /// <summary>
        /// Page layout values start at 1, not 0, unlike the page mode and magnification values
        /// below.
        /// </summary>
        public static int PAGE_LAY_FACING             =2;
        public static int PAGE_LAY_CONT_FACING        =3;

        // page mode
        public static int PAGE_MODE_NONE               =0;
        /// <summary>
        /// Page mode values run from 0 to 5.
        /// </summary>
        public static int PAGE_MODE_OUTLINES           =1;
        public static int PAGE_MODE_PAGES              =2;
        public static int PAGE_MODE_LAYERS             =3;
        public static int PAGE_MODE_ATTACHMENTS        =4;
        public static int PAGE_MODE_FULLSCREEN         =5;

        // page magnification
        public static int PAGE_MAGN_DEFAULT            =0;
        /// <summary>
        /// Magnification values run from 0 to 4.
        /// </summary>
        public static int PAGE_MAGN_FITWIDTH           =1;
        public static int PAGE_MAGN_FITHEIGHT          =2;
        public static int PAGE_MAGN_FITPAGE            =3;
        public static int PAGE_MAGN_PERCENT            =4;

        // ==================================================================================
        // Page Options
        // ==================================================================================
        public static string NOVAPDF_PAGE_FORM				= "Page Form";	

        public static string NOVAPDF_PAGE_MARGIN_LEFT			= "Margin Left";	
        public static string NOVAPDF_PAGE_MARGIN_RIGHT		= "Margin Right";	
        public static string NOVAPDF_PAGE_MARGIN_TOP			= "Margin Top";	
        public static string NOVAPDF_PAGE_MARGIN_BOTTOM		= "Margin Bottom";	

        /// <summary>
        /// Unit values start at 1: 1 for millimetres and 2 for points, going by the field names.
        /// </summary>
        public static int MEASURE_UNITS_MM          = 1;
        public static int MEASURE_UNITS_POINTS      = 2;

        public static string NOVAPDF_PAGE_ORIGIN_TOP			= "Origin Top";	
        public static string NOVAPDF_PAGE_ORIGIN_LEFT			= "Origin Left";	
        
        public static string NOVAPDF_PAGE_ALIGN_RIGHT			= "Align Right Margin";	
        public static string NOVAPDF_PAGE_ALIGN_BOTTOM		= "Align Bottom Margin";	
        public static string NOVAPDF_PAGE_CENTER_HORZ			= "Center Horizontally";	
        public static string NOVAPDF_PAGE_CENTER_VERT			= "Center Vertically";	

        // page setup
        public static string NOVAPDF_PAGE_FIT_MARGINS			= "Fit Zoom to Margins";	

        public static string NOVAPDF_PAGE_WIDTH				= "Page Width";	
        public static string NOVAPDF_PAGE_HEIGHT				= "Page Height";	
        public static string NOVAPDF_PAGE_ORIENTATION			= "Page Orientation";	
        public static string NOVAPDF_PAGE_RESOLUTION			= "Page Resolution";	
        public static string NOVAPDF_PAGE_SCALE				= "Page Scale";	
        public static string NOVAPDF_PAGE_ZOOM				= "Page Zoom";	
        public static string NOVAPDF_PAGE_UNITS				= "Page Units";	
        public static string NOVAPDF_PAGE_SIZE				= "Page Size";	
        public static string NOVAPDF_PAGE_CUSTOM_FORMS		= "Custom Forms";	
        public static string NOVAPDF_PAGE_FORMS_VISIBILITY		= "Standard Forms Visibility Flags";	
        public static string NOVAPDF_PAGE_CROPBOX				= "Calculate CropBox";	

        // ==================================================================================
        // URL options
        // ==================================================================================
        public static string NOVAPDF_URL_ANALIZE				= "AnalyzeUrl";	
        /// <summary>
        /// PdfPrinter sets this key, whose text is AnalyzeUrl, to 1.
        /// </summary>
        public static string NOVAPDF_URL_DETECT_FILES			= "DetectFiles";	
        public static string NOVAPDF_URL_BORDER_TYPE			= "BorderType";	
        public static string NOVAPDF_URL_BORDER_STYLE			= "BorderStyle";	
        public static string NOVAPDF_URL_BORDER_WIDTH			= "BorderWidth";	
        public static string NOVAPDF_URL_BORDER_COLOR			= "BorderColor";	
        public static string NOVAPDF_URL_COLOR_LINK			= "UseLinkColor";	
        public static string NOVAPDF_URL_CHECK_FILE_EXISTS	= "CheckFileExists";	

        // border types
        public static int BORDER_TYPE_UNDERLINE        =1;
        /// <summary>
        /// Border type values start at 1, while the border style values below start at 0.
        /// </summary>
        public static int BORDER_TYPE_RECTANGLE        =2;			

        // border styles
        public static int BORDER_STYLE_SOLID			=0;
        public static int BORDER_STYLE_DASHED			=1;

        // ==================================================================================
        // EMail
        // ==================================================================================
        public static string NOVAPDF_EMAIL_SEND				= "Send Email";	
        /// <summary>
        /// The EMAIL_TYPE values below, 0 to 2, follow directly after the type key whose name they
        /// share.
        /// </summary>
        public static string NOVAPDF_EMAIL_TYPE				= "Email Type";	

        public static int EMAIL_TYPE_MAPI_NO_DLG	= 0;
        public static int EMAIL_TYPE_MAPI_DLG		= 1;
        public static int EMAIL_TYPE_SMTP			= 2;

        /// <summary>
        /// Each address field (To, CC, BCC and From) has its own key.
        /// </summary>
        public static string NOVAPDF_EMAIL_COMPRESS			= "Email Compress PDF";	
        public static string NOVAPDF_EMAIL_TOADDRESS			= "Email To Address";	
        public static string NOVAPDF_EMAIL_CCADDRESS			= "Email CC Address";	
        public static string NOVAPDF_EMAIL_BCCADDRESS			= "Email BCC Address";	
        public static string NOVAPDF_EMAIL_SUBJECT			= "Email Subject";	
        public static string NOVAPDF_EMAIL_BODY				= "Email Body";	
        public static string NOVAPDF_EMAIL_FROMADDRESS		= "Email From Address";	
        public static string NOVAPDF_EMAIL_SMTP_SERVER		= "Email SMTP Server";	
        public static string NOVAPDF_EMAIL_SMTP_PORT			= "Email SMTP Port";	
        public static string NOVAPDF_EMAIL_SMTP_USER			= "Email SMTP User";	
        public static string NOVAPDF_EMAIL_SMTP_PASSWORD		= "Email SMTP Password";	
        public static string NOVAPDF_EMAIL_SMTP_AUTH			= "Email SMTP Authentification";	
        public static string NOVAPDF_EMAIL_SMTP_SSL			= "Email SMTP SSL";	


        public static string NOVAPDF_BMARK_EN_AUTO_DET_BMARKS	= "Bookmarks Detection Enabled";	
        public static string NOVAPDF_BMARK_ALLOW_MULTILINE_BMARKS	= "Bookmarks Allow Multi-Line";	
        public static string NOVAPDF_BMARK_MATCH_NODE_BMARKS	= "Bookmarks Match Nodes Regardless of Level";	
        public static string NOVAPDF_BMARK_NOFLEVELS_BMARKS	= "Bookmarks Number of Levels to Consider";	
        public static string NOVAPDF_BMARK_TOLEVEL_BMARKS		= "Bookmarks Open up to Level";	


        // ==================================================================================
        // Watermark options
        // ==================================================================================
        public static string NOVAPDF_WM_ENABLE				= "Enable Watermarks";
    }
}
