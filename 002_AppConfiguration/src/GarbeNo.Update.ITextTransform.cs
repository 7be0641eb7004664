/*
 * Pairs Apply with Revert, a string conversion and its counterpart.
 */
namespace App.Configuration
{
	public interface ITextTransform
	{
		string Apply(string text);

		string Revert(string path);
	}
}
