/*
 * Stands in for the phone platform's Microsoft.Xna.Framework.Media namespace, which
 * src/Utilities/Recorder.cs names but calls nothing of.
 */
namespace Microsoft.Xna.Framework.Media
{
}
