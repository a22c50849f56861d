/// <summary>
/// 生涯章节表（Data/CareerChapter_fs_tbl）的一行，id 取自 nIndex。
/// </summary>
public class CareerChapterTable : ObjectTable
{
}
