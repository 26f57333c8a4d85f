// Stand-in for the ad network's result type (ShowResult): how a rewarded video ended.
public enum ShowResult
{
    Failed,
    Skipped,
    Finished
}
