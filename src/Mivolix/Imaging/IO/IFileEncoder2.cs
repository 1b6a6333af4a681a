using System.ComponentModel;

namespace Mivolix.Imaging.IO {
	/// <summary>
	/// 画像ファイルとして保存するエンコーダのインタフェースです
	/// </summary>
	public interface IFileEncoder2 {
		/// <summary>
		/// 画像を保存先のリストに登録します。
		/// </summary>
		/// <param name="reader"></param>
		void AddImage( IImageReader reader );

		/// <summary>
		/// 指定されたキーのデータを指定されたオブジェクトで設定します。
		/// </summary>
		/// <param name="key">プロパティキー名</param>
		/// <param name="value">プロパティ値</param>
		void SetEncoderProperty( string key, object value );

		/// <summary>
		/// 非同期プロセスをキャンセルします。
		/// </summary>
		void Cancel();

		/// <summary>
		/// 進捗状況の変更通知の発生を通知するイベント
		/// </summary>
		event ProgressChangedEventHandler ProgressChanged;
	}
}
