using System;
using System.Collections.Generic;
using Mivolix.Imaging.IO;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EncoderImplementations {
    /// <summary>
    /// すべての Encodeクラスのベースクラスです
    /// </summary>
    class FileEncoderImpl {
        /// <summary>
        /// 保存用レジストリのベースキー
        /// </summary>
        protected string m_registryBase;

        /// <summary>
        /// 画像を格納するリスト
        /// </summary>
        private List<IImageReader> files;

        /// <summary>
        /// The registry base stays null until SetRegistryBase or a RegistryBase property sets it.
        /// </summary>
        protected FileEncoderImpl() {
            files = new List<IImageReader>();

            m_registryBase = null;
        }

        /// <summary>
        /// Format値から、Pixel Type値へ変換する
        /// </summary>
        /// <param name="format">画素フォーマット</param>
        /// <returns>PixelType値</returns>
        protected int GetPixelType( System.Drawing.Imaging.PixelFormat format ) {
            // The PixelType codes are 0 for 1bpp, 1 for 8bpp and 2 for 24bpp. Any other format
            // also maps to 0, so an unlisted format is reported like 1bpp.
            switch( format ) {
                case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                    return 2;
                case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                    return 0;
                case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// BitDepth値をFormat値から取得する
        /// </summary>
        /// <param name="format">画素フォーマット</param>
        /// <returns>BitDepth値</returns>
        protected int GetBitDepth( System.Drawing.Imaging.PixelFormat format ) {
            // Unlike GetPixelType, an unlisted format here yields 0, which is not a real depth;
            // callers can use that to detect an unsupported format.
            switch( format ) {
                case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                    return 24;
                case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                    return 1;
                case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                    return 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// レジストリのベースキーを設定する
        /// </summary>
        /// <param name="baseKey"></param>
        protected void SetRegistryBase( string baseKey ) {
            m_registryBase = baseKey;
        }

        /// <summary>
        /// 画像をファイルリストに追加する
        /// </summary>
        /// <param name="reader"></param>
        public virtual void AddImage( IImageReader reader ) {
            // Readers are kept in call order, duplicates included, and nothing here removes or
            // disposes them.
            files.Add( reader );
        }
    }

    /// <summary>
    /// JPEG画像ファイルとして保存するクラスです
    /// </summary>
    class JpegEncoder : FileEncoderImpl, IFileEncoder2 {
        /// <summary>
        /// ファイル形式ごとのプロパティ
        /// </summary>
        JpegEncoderSettings formatSettings;

        /// <summary>
        /// 進捗状況の変更通知の発生を通知するイベント
        /// </summary>
        public virtual event ProgressChangedEventHandler ProgressChanged;

        public JpegEncoder() {
            // formatSettings stays null until SetEncoderProperty receives FormatSettings, so code
            // that saves must handle the case where no options were ever given.
            formatSettings = null;
        }

        #region IFileEncoder2 メンバ

        /// <summary>
        /// EncoderMainから複数回呼ばれるため保存処理は行わず、保存先のリストに登録する
        /// 内部のメモリの開放はこの関数の責任で行う
        /// </summary>
        /// <param name="reader"></param>
        public override void AddImage( IImageReader reader ) {
            base.AddImage( reader );
        }

        /// <summary>
        /// 指定されたキーのデータを指定されたオブジェクトで設定します。
        /// </summary>
        /// <param name="key">プロパティキー名</param>
        /// <param name="value">プロパティ値</param>
        public virtual void SetEncoderProperty( string key, object value ) {
            // The two keys are checked separately, and any other key is ignored. A value of the
            // wrong type throws InvalidCastException from the cast instead of being dropped.
            if( "RegistryBase" == key ) {
                // 保存用のレジストリベースを取得。
                // 各 Encodder, UI は、すべて同じ値を受け取る想定。
                // ベース値のみが欲しいため、実値しか受け付けないよう object ではなく
                // 正しい型にキャストする。
                m_registryBase = (string)value;
            }
            if( "FormatSettings" == key ) {
                // オプション情報を受け取って、保存しておく
                // ベース値のみが欲しいため、実値しか受け付けないよう object ではなく
                // 正しい型にキャストする。
                formatSettings = (JpegEncoderSettings)value;
            }
        }

        /// <summary>
        /// 非同期プロセスをキャンセルします。
        /// </summary>
        public virtual void Cancel() {
        }

        #endregion
    }


    /// <summary>
    /// TIFF画像ファイルとして保存するクラスです
    /// </summary>
    class TiffEncoder : FileEncoderImpl, IFileEncoder2 {
        /// <summary>
        /// ファイル形式ごとのプロパティ
        /// </summary>
        TIFFEncoderSettings formatSettings;
        
        /// <summary>
        /// 進捗状況の変更通知の発生を通知するイベント
        /// </summary>
        public virtual event ProgressChangedEventHandler ProgressChanged;

        public TiffEncoder() {
            formatSettings = null;
        }

        #region IFileEncoder2 メンバ

        /// <summary>
        /// EncoderMainから複数回呼ばれるため保存処理は行わず、保存先のリストに登録する
        /// 内部のメモリの開放はこの関数の責任で行う
        /// </summary>
        /// <param name="reader"></param>
        public override void AddImage( IImageReader reader ) {
            base.AddImage( reader );
        }

        /// <summary>
        /// 非同期プロセスをキャンセルします。
        /// </summary>
        public virtual void Cancel() {
        }

        /// <summary>
        /// 指定されたキーのデータを指定されたオブジェクトで設定します。
        /// </summary>
        /// <param name="key">プロパティキー名</param>
        /// <param name="value">プロパティ値</param>
        public virtual void SetEncoderProperty( string key, object value ) {
            if( "RegistryBase" == key ) {
                // 保存用のレジストリベースを取得。
                // 各 Encodder, UI は、すべて同じ値を受け取る想定。
                // ベース値のみが欲しいため、実値しか受け付けないよう object ではなく
                // 正しい型にキャストする。
                // Writes the same field that SetRegistryBase sets; whichever is called last wins.
                m_registryBase = (string)value;
            }
            if( "FormatSettings" == key ) {
                // オプション情報を受け取って、保存しておく
                // ベース値のみが欲しいため、実値しか受け付けないよう object ではなく
                // 正しい型にキャストする。
                formatSettings = (TIFFEncoderSettings)value;
            }
        }

        #endregion
    }

    /// <summary>
    /// PDF画像ファイルとして保存するクラスです
    /// </summary>
    class PDFEncoder : FileEncoderImpl, IFileEncoder2 {
        /// <summary>
        /// ファイル形式ごとのプロパティ
        /// </summary>
        PDFEncoderSettings formatSettings;

        /// <summary>
        /// 進捗状況の変更通知の発生を通知するイベント
        /// </summary>
        public virtual event ProgressChangedEventHandler ProgressChanged;

        public PDFEncoder() {
            formatSettings = null;
        }

        #region IFileEncoder2 メンバ

        /// <summary>
        /// EncoderMainから複数回呼ばれるため保存処理は行わず、保存先のリストに登録する
        /// 内部のメモリの開放はこの関数の責任で行う
        /// </summary>
        /// <param name="reader"></param>
        public override void AddImage( IImageReader reader ) {
            base.AddImage( reader );
        }

        /// <summary>
        /// 非同期プロセスをキャンセルします。
        /// </summary>
        public virtual void Cancel() {
        }

        /// <summary>
        /// 指定されたキーのデータを指定されたオブジェクトで設定します。
        /// </summary>
        /// <param name="key">プロパティキー名</param>
        /// <param name="value">プロパティ値</param>
        public virtual void SetEncoderProperty( string key, object value ) {
            if( "RegistryBase" == key ) {
                // 保存用のレジストリベースを取得。
                // 各 Encodder, UI は、すべて同じ値を受け取る想定。
                // ベース値のみが欲しいため、実値しか受け付けないよう object ではなく
                // 正しい型にキャストする。
                m_registryBase = (string)value;
            }
            if( "FormatSettings" == key ) {
                // オプション情報を受け取って、保存しておく
                // ベース値のみが欲しいため、実値しか受け付けないよう object ではなく
                // 正しい型にキャストする。
                formatSettings = (PDFEncoderSettings)value;
            }
        }

        #endregion
    }


    /// <summary>
    /// マルチTIFF画像ファイルとして保存するクラスです
    /// </summary>
    class MulltiTIFFEncoder : FileEncoderImpl, IFileEncoder2 {
        /// <summary>
        /// ファイル形式ごとのプロパティ
        /// </summary>
        TIFFEncoderSettings formatSettings;

        /// <summary>
        /// 進捗状況の変更通知の発生を通知するイベント
        /// </summary>
        public virtual event ProgressChangedEventHandler ProgressChanged;

        public MulltiTIFFEncoder() {
            formatSettings = null;
        }

        #region IFileEncoder2 メンバ

        /// <summary>
        /// EncoderMainから複数回呼ばれるため保存処理は行わず、保存先のリストに登録する
        /// 内部のメモリの開放はこの関数の責任で行う
        /// </summary>
        /// <param name="reader"></param>
        public override void AddImage( IImageReader reader ) {
            base.AddImage( reader );
        }

        /// <summary>
        /// 指定されたキーのデータを指定されたオブジェクトで設定します。
        /// </summary>
        /// <param name="key">プロパティキー名</param>
        /// <param name="value">プロパティ値</param>
        public virtual void SetEncoderProperty( string key, object value ) {
            if( "RegistryBase" == key ) {
                // 保存用のレジストリベースを取得。
                // 各 Encodder, UI は、すべて同じ値を受け取る想定。
                // ベース値のみが欲しいため、実値しか受け付けないよう object ではなく
                // 正しい型にキャストする。
                m_registryBase = (string)value;
            }
            if( "FormatSettings" == key ) {
                // オプション情報を受け取って、保存しておく
                // ベース値のみが欲しいため、実値しか受け付けないよう object ではなく
                // 正しい型にキャストする。
                formatSettings = (TIFFEncoderSettings)value;
            }
        }

        /// <summary>
        /// 非同期プロセスをキャンセルします。
        /// </summary>
        public virtual void Cancel() {
        }

        #endregion
    }


    /// <summary>
    /// BMP画像ファイルとして保存するクラスです
    /// </summary>
    class BMPEncoder : FileEncoderImpl, IFileEncoder2 {
        /// <summary>
        /// 進捗状況の変更通知の発生を通知するイベント
        /// </summary>
        public virtual event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// BMP takes no format options, so it has no settings field and accepts only RegistryBase.
        /// </summary>
        public BMPEncoder() {
         }

        #region IFileEncoder2 メンバ

        /// <summary>
        /// EncoderMainから複数回呼ばれるため保存処理は行わず、保存先のリストに登録する
        /// 内部のメモリの開放はこの関数の責任で行う
        /// </summary>
        /// <param name="reader"></param>
        public override void AddImage( IImageReader reader ) {
            base.AddImage( reader );
        }

        /// <summary>
        /// 指定されたキーのデータを指定されたオブジェクトで設定します。
        /// </summary>
        /// <param name="key">プロパティキー名</param>
        /// <param name="value">プロパティ値</param>
        public virtual void SetEncoderProperty( string key, object value ) {
            if( "RegistryBase" == key ) {
                // 保存用のレジストリベースを取得。
                // 各 Encodder, UI は、すべて同じ値を受け取る想定。
                // ベース値のみが欲しいため、実値しか受け付けないよう object ではなく
                // 正しい型にキャストする。
                m_registryBase = (string)value;
            }
        }

        /// <summary>
        /// 非同期プロセスをキャンセルします。
        /// </summary>
        public virtual void Cancel() {
        }

        #endregion
    }

    /// <summary>
    /// PDFファイルの詳細設定UIです
    /// </summary>
    class PDFEncoderUI : IFileEncoderUI {
        public PDFEncoderUI() {
            // オプションのデフォルト値をセット
            settings = new PDFEncoderSettings();
        }

        #region EncoderUI 内部処理

        /// <summary>
        /// ファイルエンコードのオプションを取得/設定します。
        /// </summary>
        public virtual IFileEncoderSettings Settings {
            get {
                return settings;
            }
            set {
                // The exact-type check drops null and subclasses without an error, so the previous
                // settings object is kept. No copy is made; the stored object is the caller's
                // instance.
                if( value != null && value.GetType() == typeof(PDFEncoderSettings) ) {
                    settings = (PDFEncoderSettings)value;
                }
            }
        }
        #endregion

        #region メンバ変数

        PDFEncoderSettings settings;
        #endregion
    }

    /// <summary>
    /// JPEGファイルの詳細設定UIです
    /// </summary>
    class JpegEncoderUI : IFileEncoderUI {
        public JpegEncoderUI() {
            // オプションのデフォルト値をセット
            settings = new JpegEncoderSettings();
        }

        #region EncoderUI 内部処理

        /// <summary>
        /// ファイルエンコードのオプションを取得/設定します。
        /// </summary>
        public virtual IFileEncoderSettings Settings {
            get {
                return settings;
            }
            set {
                if( value != null && value.GetType() == typeof(JpegEncoderSettings) ) {
                    settings = (JpegEncoderSettings)value;
                }
            }
        }

        #endregion

        #region メンバ変数

        JpegEncoderSettings settings;

        #endregion
    }


    /// <summary>
    /// TIFFファイルの詳細設定UIです
    /// </summary>
    class TiffEncoderUI : IFileEncoderUI {
        public TiffEncoderUI() {
            // オプションのデフォルト値をセット
            settings = new TIFFEncoderSettings();
		}

		#region EncoderUI 内部処理

		/// <summary>
        /// ファイルエンコードのオプションを取得/設定します。
        /// </summary>
        public virtual IFileEncoderSettings Settings {
            get {
                return settings;
            }
            set {
                // The exact type must match, not just the interface; a JpegEncoderSettings passed
                // here is ignored.
                if( value != null && value.GetType() == typeof(TIFFEncoderSettings) ) {
                    settings = (TIFFEncoderSettings)value;
                }
            }
        }

        #endregion

        #region メンバ変数

        TIFFEncoderSettings settings;
        #endregion
    }


    /// <summary>
    /// MulltiTIFFファイルの詳細設定UIです
    /// </summary>
    class MulltiTIFFEncoderUI : IFileEncoderUI {
        public MulltiTIFFEncoderUI() {
            // オプションのデフォルト値をセット
            settings = new TIFFEncoderSettings();
        }

        #region EncoderUI 内部処理

        /// <summary>
        /// ファイルエンコードのオプションを取得/設定します。
        /// </summary>
        public virtual IFileEncoderSettings Settings {
            get {
                return settings;
            }
            set {
                // Multi-page TIFF reuses the single-page TIFF settings type, so both UIs accept
                // the same objects.
                if( value != null && value.GetType() == typeof(TIFFEncoderSettings) ) {
                    settings = (TIFFEncoderSettings)value;
                }
            }
        }

        #endregion

        #region メンバ変数

        TIFFEncoderSettings settings;
        #endregion
    }
}
