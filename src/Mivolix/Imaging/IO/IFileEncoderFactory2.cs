namespace Mivolix.Imaging.IO {
	/// <summary>
	/// ファイル形式ごとのエンコーダとエンコーダUIを作成するファクトリのインタフェースです
	/// </summary>
	public interface IFileEncoderFactory2 {
		/// <summary>
		/// Encoder(画像エンコーダ)を作成します。
		/// </summary>
		/// <param name="type">出力画像タイプ</param>
		IFileEncoder2 CreateEncoder( FileType type );

		/// <summary>
		/// EncoderUI(エンコーダユーザインタフェース)を作成します。
		/// </summary>
		/// <param name="type">出力画像タイプ</param>
		IFileEncoderUI CreateEncoderUI( FileType type );
	}
}
