/*
MonoTools，只被导入（AI_保龄球僵尸），未使用成员
*/
public static class MonoTools
{
}
