namespace Solribex.Cursos.Mensagem;

/// <summary>
/// What a command handler answers: a result code and, on success, the value it produced.
/// </summary>
public sealed class CommandResult<T>
{
    private CommandResult(T? value, ResultCode code)
    {
        Value = value;
        Code = code;
    }

    public T? Value { get; }
    public ResultCode Code { get; }

    public static CommandResult<T> Ok(T? value, ResultCode code) => new(value, code);
    public static CommandResult<T> Ok(T? value) => new(value, ResultCode.Ok);
    public static CommandResult<T> Ok() => new(default, ResultCode.Ok);
    public static CommandResult<T> Fail(ResultCode code) => new(default, code);
}
