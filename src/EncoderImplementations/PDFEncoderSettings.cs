/*
 * Stores the PDF output options (page layout, margins, compression, OCR text, PDF/A, permissions
 * and passwords) as typed properties backed by private fields. The same 19 fields are also exposed
 * through the string-keyed IFileEncoderSettings members. SetValue and GetValue walk a chain of
 * independent key comparisons, and GetKey with Count lets a caller enumerate every key by index 0
 * to 18. Each property and its key address the same field, so a value written one way is read back
 * the other way. Values are stored as given, with no range or format checks.
 */
using Mivolix.Imaging.IO;

using System.Runtime.InteropServices;

namespace EncoderImplementations {
	class PDFEncoderSettings : IFileEncoderSettings {
		/// <summary>
		/// 自動で傾き補正するか
		/// </summary>
		public const string AutoRotateKey = "AutoRotate";
		/// <summary>
		/// This is the only key constant without a doc comment. The constructor defaults its field
		/// to true.
		/// </summary>
		public const string CreateAllKey = "CreateAll";
		/// <summary>
		/// 最大ページ枚数
		/// </summary>
		public const string MaxPageNumberKey = "MaxPageNumber";
		/// <summary>
		/// PDF/Aに設定するか
		/// </summary>
		public const string IsPdfAKey = "IsPdfA";
		/// <summary>
		/// 編集を許可しないか
		/// </summary>
		public const string IsDenyEditKey = "IsDenyEdit";
		/// <summary>
		/// 印刷を許可しないか
		/// </summary>
		public const string IsDenyPrintKey = "IsDenyPrint";
		/// <summary>
		/// OCR結果データをPDFに埋め込むか
		/// </summary>
		public const string HasSearchTextKey = "HasSearchText";
		/// <summary>
		/// 紙の配置(縦、横)
		/// </summary>
		public const string PaperOrientationKey = "PaperOrientation";
		/// <summary>
		/// 余白の単位
		/// </summary>
		public const string MarginUnitKey = "MarginUnit";
		/// <summary>
		/// 圧縮率
		/// </summary>
		public const string CompressionLevelKey = "CompressionLevel";
		/// <summary>
		/// 紙のサイズ
		/// </summary>
		public const string PaperSizeIDKey = "PaperSizeID";
		/// <summary>
		/// 圧縮方式名
		/// </summary>
		public const string CompressionNameKey = "CompressionName";
		public const string LanguageNameKey = "LanguageName";
		/// <summary>
		/// 左右の余白
		/// </summary>
		public const string MarginHKey = "MarginH";
		/// <summary>
		/// 上下の余白
		/// </summary>
		public const string MarginVKey = "MarginV";
		/// <summary>
		/// 横幅
		/// </summary>
		public const string PaperWidthKey = "PaperWidth";
		/// <summary>
		/// 縦幅
		/// </summary>
		public const string PaperHeightKey = "PaperHeight";
		/// <summary>
		/// 開くパスワード
		/// </summary>
		public const string OpenEncryptPasswordKey = "OpenEncryptPassword";
		/// <summary>
		/// パーミッションパスワード
		/// </summary>
		public const string PrivilegesEncryptPasswordKey = "PrivilegesEncryptPassword";

		/// <summary>
		/// Defaults are paper size ID 9, compression level 1, CreateAll true and max page number 1.
		/// Every string field starts as string.Empty, so GetValue returns an empty string rather
		/// than null for those keys until null is stored. Fields not set here keep the CLR
		/// defaults: false for AutoRotate, IsPdfA, IsDenyEdit, IsDenyPrint and HasSearchText, and 0
		/// for PaperOrientation and MarginUnit.
		/// </summary>
		public PDFEncoderSettings() {
			m_PaperSizeID = 9;
			m_CompressionLevel = 1;
			m_CreateAll	= true;
			m_MaxPageNumber = 1;
			m_CompressionName = string.Empty;
			m_LanguageName = string.Empty;
			m_MarginH = string.Empty;
			m_MarginV = string.Empty;
			m_OpenEncryptPassword = string.Empty;
			m_PaperHeight = string.Empty;
			m_PaperWidth = string.Empty;
			m_PrivilegesEncryptPassword = string.Empty;
		}


		/// <summary>
		/// 自動で傾き補正するかを取得/設定します。
		/// </summary>
		public bool AutoRotate {
			// Marshals as a one-byte value through interop, like the other bool accessors in this
			// class.
			[return: MarshalAs( UnmanagedType.U1 )]
			get {
				return m_AutoRotate;
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set {
				m_AutoRotate = value;
			}
		}
		private bool m_AutoRotate;

		public bool CreateAll {
			[return: MarshalAs( UnmanagedType.U1 )]
			get {
				return m_CreateAll;
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set {
				m_CreateAll = value;
			}
		}
		private bool m_CreateAll;

		/// <summary>
		/// 最大ページ枚数の取得/設定
		/// </summary>
		public int MaxPageNumber {
			// No lower bound is enforced, so zero or a negative count is stored as is.
			get {
				return m_MaxPageNumber;
			}
			set {
				m_MaxPageNumber = value;
			}
		}
		private int m_MaxPageNumber;

		/// <summary>
		/// PDF/Aで保存するか
		/// </summary>
		public bool IsPdfA {
			[return: MarshalAs( UnmanagedType.U1 )]
			get {
				return m_IsPdfA;
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set {
				m_IsPdfA = value;
			}
		}
		private bool m_IsPdfA;

		/// <summary>
		/// 編集を許可しないか
		/// </summary>
		public bool IsDenyEdit {
			[return: MarshalAs( UnmanagedType.U1 )]
			get {
				return m_IsDenyEdit;
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set {
				m_IsDenyEdit = value;
			}
		}
		private bool m_IsDenyEdit;

		/// <summary>
		/// 印刷を許可しないか
		/// </summary>
		public bool IsDenyPrint {
			[return: MarshalAs( UnmanagedType.U1 )]
			get {
				return m_IsDenyPrint;
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set {
				m_IsDenyPrint = value;
			}
		}
		private bool m_IsDenyPrint;

		/// <summary>
		/// OCR結果データをPDFに埋め込むか
		/// </summary>
		public bool HasSearchText {
			[return: MarshalAs( UnmanagedType.U1 )]
			get {
				return m_HasSearchText;
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set {
				m_HasSearchText = value;
			}
		}
		private bool m_HasSearchText;

		/// <summary>
		/// 紙の配置(縦又は横)
		/// </summary>
		public int PaperOrientation {
			// Stored as a raw int with no validation, and this class defines no named constants
			// for its values.
			get {
				return m_PaperOrientation;
			}
			set {
				m_PaperOrientation = value;
			}
		}
		private int m_PaperOrientation;

		/// <summary>
		/// 余白の単位
		/// </summary>
		public int MarginUnit {
			// Stored as a raw int without validation, the same as PaperOrientation.
			get {
				return m_MarginUnit;
			}
			set {
				m_MarginUnit = value;
			}
		}
		private int m_MarginUnit;

		/// <summary>
		/// 圧縮率
		/// </summary>
		public int CompressionLevel {
			get {
				return m_CompressionLevel;
			}
			set {
				m_CompressionLevel = value;
			}
		}
		private int m_CompressionLevel;

		/// <summary>
		/// 紙のサイズ
		/// </summary>
		public int PaperSizeID {
			get {
				return m_PaperSizeID;
			}
			set {
				m_PaperSizeID = value;
			}
		}
		private int m_PaperSizeID;

		/// <summary>
		/// 圧縮方式名
		/// </summary>
		public string CompressionName {
			get {
				return m_CompressionName;
			}
			set {
				m_CompressionName = value;
			}
		}
		private string m_CompressionName;

		/// <summary>
		/// OCRレイヤの対象言語名
		/// </summary>
		public string LanguageName {
			get {
				return m_LanguageName;
			}
			set {
				m_LanguageName = value;
			}
		}
		private string m_LanguageName;

		/// <summary>
		/// 左右の余白
		/// </summary>
		public string MarginH {
			get {
				return m_MarginH;
			}
			set {
				m_MarginH = value;
			}
		}
		/// <summary>
		/// Margins and paper dimensions are kept as strings, not numbers. SetValue casts to string,
		/// so passing a boxed int for these keys throws InvalidCastException.
		/// </summary>
		private string m_MarginH;

		/// <summary>
		/// 上下の余白
		/// </summary>
		public string MarginV {
			get {
				return m_MarginV;
			}
			set {
				m_MarginV = value;
			}
		}
		private string m_MarginV;

		/// <summary>
		/// 横幅
		/// </summary>
		public string PaperWidth {
			get {
				return m_PaperWidth;
			}
			set {
				m_PaperWidth = value;
			}
		}
		private string m_PaperWidth;

		/// <summary>
		/// 縦幅
		/// </summary>
		public string PaperHeight {
			get {
				return m_PaperHeight;
			}
			set {
				m_PaperHeight = value;
			}
		}
		private string m_PaperHeight;

		/// <summary>
		/// 開くパスワード
		/// </summary>
		public string OpenEncryptPassword {
			get {
				return m_OpenEncryptPassword;
			}
			set {
				m_OpenEncryptPassword = value;
			}
		}
		private string m_OpenEncryptPassword;

		/// <summary>
		/// パーミッションパスワード
		/// </summary>
		public string PrivilegesEncryptPassword {
			get {
				return m_PrivilegesEncryptPassword;
			}
			set {
				m_PrivilegesEncryptPassword = value;
			}
		}
		private string m_PrivilegesEncryptPassword;



		/// <summary>
		/// 指定されたキーのデータを指定されたObjectで設定します。
		/// </summary>
		/// <param name="key">プロパティキー名</param>
		/// <param name="value">プロパティ値</param>
		public virtual void SetValue( string key, object value ) {
			// Every key is tested against every constant instead of stopping at a match, but since
			// all constants differ, at most one field changes. An unknown key changes nothing.
			// Bool and int keys use unboxing casts, so a null or wrongly typed value throws there.
			if( AutoRotateKey == key ) {
				m_AutoRotate = (bool)value;
			}
			if( CreateAllKey == key ) {
				m_CreateAll = (bool)value;
			}
			if( MaxPageNumberKey == key ) {
				// MaxPageNumber is third in this chain but last in GetKey, so the order of these
				// checks does not follow the index order.
				m_MaxPageNumber = (int)value;
			}
			if( IsPdfAKey == key ) {
				m_IsPdfA = (bool)value;
			}
			if( IsDenyEditKey == key ) {
				m_IsDenyEdit = (bool)value;
			}
			if( IsDenyPrintKey == key ) {
				m_IsDenyPrint = (bool)value;
			}
			if( HasSearchTextKey == key ) {
				m_HasSearchText = (bool)value;
			}
			if( PaperOrientationKey == key ) {
				m_PaperOrientation = (int)value;
			}
			if( MarginUnitKey == key ) {
				m_MarginUnit = (int)value;
			}
			if( CompressionLevelKey == key ) {
				m_CompressionLevel = (int)value;
			}
			if( PaperSizeIDKey == key ) {
				m_PaperSizeID = (int)value;
			}
			if( CompressionNameKey == key ) {
				// A null value is accepted here without throwing, unlike in the bool and int
				// branches. GetValue then returns null for a known key.
				m_CompressionName = (string)value;
			}
			if( LanguageNameKey == key ) {
				m_LanguageName = (string)value;
			}
			if( MarginHKey == key ) {
				m_MarginH = (string)value;
			}
			if( MarginVKey == key ) {
				m_MarginV = (string)value;
			}
			if( PaperWidthKey == key ) {
				m_PaperWidth = (string)value;
			}
			if( PaperHeightKey == key ) {
				m_PaperHeight = (string)value;
			}
			if( OpenEncryptPasswordKey == key ) {
				m_OpenEncryptPassword = (string)value;
			}
			if( PrivilegesEncryptPasswordKey == key ) {
				m_PrivilegesEncryptPassword = (string)value;
			}
		}

		/// <summary>
		/// Getターゲットのプロパティの現在の値を返します。
		/// </summary>
		/// <param name="key">プロパティキー名</param>
		/// <returns></returns>
		public virtual object GetValue( string key ) {
			// Returns the field boxed, so bools and ints must be unboxed with their exact type. An
			// unrecognized or null key returns null.
			if( AutoRotateKey == key ) {
				return m_AutoRotate;
			}
			if( CreateAllKey == key ) {
				return m_CreateAll;
			}
			if( MaxPageNumberKey == key ) {
				return m_MaxPageNumber;
			}
			if( IsPdfAKey == key ) {
				return m_IsPdfA;
			}
			if( IsDenyEditKey == key ) {
				return m_IsDenyEdit;
			}
			if( IsDenyPrintKey == key ) {
				return m_IsDenyPrint;
			}
			if( HasSearchTextKey == key ) {
				return m_HasSearchText;
			}
			if( PaperOrientationKey == key ) {
				// Comes back as a boxed int, so (int)GetValue(PaperOrientationKey) works but a
				// cast to long throws InvalidCastException.
				return m_PaperOrientation;
			}
			if( MarginUnitKey == key ) {
				return m_MarginUnit;
			}
			if( CompressionLevelKey == key ) {
				return m_CompressionLevel;
			}
			if( PaperSizeIDKey == key ) {
				return m_PaperSizeID;
			}
			if( CompressionNameKey == key ) {
				return m_CompressionName;
			}
			if( LanguageNameKey == key ) {
				return m_LanguageName;
			}
			if( MarginHKey == key ) {
				return m_MarginH;
			}
			if( MarginVKey == key ) {
				return m_MarginV;
			}
			if( PaperWidthKey == key ) {
				return m_PaperWidth;
			}
			if( PaperHeightKey == key ) {
				return m_PaperHeight;
			}
			if( OpenEncryptPasswordKey == key ) {
				return m_OpenEncryptPassword;
			}
			if( PrivilegesEncryptPasswordKey == key ) {
				// For example, after SetValue(PrivilegesEncryptPasswordKey, "x") this returns "x".
				// With no prior set it returns string.Empty from the constructor.
				return m_PrivilegesEncryptPassword;
			}
			return null;
		}

		/// <summary>
		/// 指定されたインデックスに固有のキー値を返します。
		/// </summary>
		/// <param name="index">要素インデックス</param>
		/// <returns></returns>
		public virtual string GetKey( int index ) {
			// Index order differs from declaration order, with MaxPageNumberKey at 18 after the
			// password keys. Indices outside 0 to 18, including negatives, return null.
			switch( index ) {
				case 0:
					return AutoRotateKey;
				case 1:
					return CreateAllKey;
				case 2:
					return IsPdfAKey;
				case 3:
					return IsDenyEditKey;
				case 4:
					return IsDenyPrintKey;
				case 5:
					return HasSearchTextKey;
				case 6:
					return PaperOrientationKey;
				case 7:
					return MarginUnitKey;
				case 8:
					return CompressionLevelKey;
				case 9:
					return PaperSizeIDKey;
				case 10:
					return CompressionNameKey;
				case 11:
					return LanguageNameKey;
				case 12:
					return MarginHKey;
				case 13:
					return MarginVKey;
				case 14:
					return PaperWidthKey;
				case 15:
					return PaperHeightKey;
				case 16:
					return OpenEncryptPasswordKey;
				case 17:
					return PrivilegesEncryptPasswordKey;
				// A new key needs a case after this one and a matching rise in Count, or
				// enumeration by index will miss it.
				case 18:
					return MaxPageNumberKey;
				default:
					return null;
			}
		}

		/// <summary>
		/// プロパティ数を返します。
		/// </summary>
		public virtual int Count {
			get {
				// Must equal the number of GetKey cases: indices 0 to 18 make 19 keys.
				return 19;
			}
		}
	}
}
