// Stand-in for Unity's UnityEngine.SceneManagement, of which the project uses nothing.
namespace UnityEngine.SceneManagement
{
}
