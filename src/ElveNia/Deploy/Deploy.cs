namespace ElveNia.Deploy
{
    /// <summary>
    /// A deploy profile, found by name through DeploySettings.HasProfile.
    /// </summary>
    [System.Serializable]
    public class Deploy
    {
        public string name;
    }
}
