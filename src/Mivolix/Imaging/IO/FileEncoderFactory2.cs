/*
 * Maps a FileType to a newly constructed encoder object and a newly constructed settings UI
 * object. Both methods return null for any type outside the five handled, so callers must
 * null-check.
 */
using System.Text;
using Mivolix.Imaging.IO;
using EncoderImplementations;

namespace Mivolix.Imaging.IO
{
	/// <summary>
	/// ファイル形式ごとのエンコーダとエンコーダUIを作成するファクトリです
	/// </summary>
	public class FileEncoderFactory2 : IFileEncoderFactory2
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FileEncoderFactory2()
		{
		}

		#region IFileEncoderFactory2 メンバ
		/// <summary>
		/// Encoder(画像エンコーダ)を作成します。
		/// </summary>
		/// <param name="type">出力画像タイプ</param>
		/// <returns></returns>
		public virtual IFileEncoder2 CreateEncoder(FileType type)
		{
			switch( type )
			{
				case FileType.BMP:
					return ( new BMPEncoder() );
				case FileType.JPEG:
					return ( new JpegEncoder() );
				case FileType.MTIFF:
					// Multi-page TIFF has its own encoder class but shares TIFFEncoderSettings
					// with TIFF.
					return ( new MulltiTIFFEncoder() );
				case FileType.TIFF:
					return ( new TiffEncoder() );
				case FileType.PDF:
					return ( new PDFEncoder() );
				default:
					return ( null );
			}
		}

		/// <summary>
		/// EncoderUI(エンコーダユーザインタフェース)を作成します。
		/// </summary>
		/// <param name="type">出力画像タイプ</param>
		/// <returns></returns>
		public virtual IFileEncoderUI CreateEncoderUI( FileType type )
		{
			switch( type )
			{
				case FileType.BMP:
					// BMP has an encoder but no options UI, so a null here does not mean the type
					// is unsupported. BMPEncoder accepts only the RegistryBase property.
					return ( null );
				case FileType.JPEG:
					return ( new JpegEncoderUI() );
				case FileType.MTIFF:
					return ( new MulltiTIFFEncoderUI() );
				case FileType.TIFF:
					return ( new TiffEncoderUI() );
				case FileType.PDF:
					return ( new PDFEncoderUI() );
				default:
					return ( null );
			}
		}

		#endregion
	}
}
