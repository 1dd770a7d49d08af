namespace Solribex.Cursos.Mensagem;

/// <summary>
/// The outcome a command handler reports; each family of handlers uses its own names.
/// </summary>
public enum ResultCode
{
    Ok,
    Forbidden,
    InternalServerError,
    BadRequest,
    Conflict,
    NotFound,
    Unauthorized,
    Unknown_Error,
    Not_Found,
    Invalid_Teacher,
    Invalid_Class_Date,
    Invalid_Student,
    No_Class_Available,
    Database_Error,
    UsuarioNaoAutorizado,
    FalhaDestinoOcupado,
    IDNaoEncontrado,
    UnAuthorized,
    BackingServiceUnacessible,
    UnHandledException
}
