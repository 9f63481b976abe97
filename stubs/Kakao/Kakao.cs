// Stand-in for the Kakao game SDK: the game only imports its namespace.
namespace Kakao { }
