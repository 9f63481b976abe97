// Stand-in for Unity's editor assembly: the game only imports its namespace.
namespace UnityEditor { }
