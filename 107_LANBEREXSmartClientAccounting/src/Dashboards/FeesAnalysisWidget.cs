namespace LANBEREX.SmartClient.Accounting.Dashboards
{
}
