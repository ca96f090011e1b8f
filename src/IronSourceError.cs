/// <summary>
/// Holds an integer error code and a description set in the constructor; getErrorCode and getCode
/// both return the code, and ToString joins them as "code : description".
/// </summary>
public class IronSourceError {
    private string description;
    private int code;
    public int getErrorCode() { return code; }
    public string getDescription() { return description; }

    public int getCode() {
        return code;
    }

    public IronSourceError(int errorCode, string errorDescription) {
        this.code = errorCode;
        this.description = errorDescription;
    }

    public override string ToString() {
        return this.code + " : " + this.description;
    }
}
