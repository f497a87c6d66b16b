namespace AutoScale.Business.Common.SystemClass
{
}
