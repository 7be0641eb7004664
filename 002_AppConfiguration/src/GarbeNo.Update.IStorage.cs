/*
 * Opens or creates ResultStream objects by path, optionally with a share flag, and exposes a
 * settable ITextTransform.
 */
namespace App.Configuration
{
	public interface IStorage
	{
		ResultStream Open(string text);

		ResultStream Open(string path, bool share);

		ResultStream Create(string path);

		ResultStream Create(string path, bool share);

		ITextTransform Transformer
		{
			get;
			set;
		}
	}
}
