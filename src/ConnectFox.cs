namespace B_ConnectServer.ConnectFox
{
}
