/*
SA，只被导入（using SA;），未使用成员
*/
namespace SA
{
    internal static class SA占位
    {
    }
}
