namespace TienLen
{
}
