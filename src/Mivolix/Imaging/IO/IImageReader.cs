namespace Mivolix.Imaging.IO {
	/// <summary>
	/// エンコーダに渡す画像の読み込み元です。呼び出し側が実装して渡します
	/// </summary>
	public interface IImageReader {
	}
}
