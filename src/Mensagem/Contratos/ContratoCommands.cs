/*
 * Commands on contracts. Cancelar carries the whole DTO, while Delete needs only the id.
 */
namespace Solribex.Cursos.Mensagem.Contratos;

public sealed record ContratoCommandCreate(ContratoDto Dto);
public sealed record ContratoCommandUpdate(ContratoDto Dto);
public sealed record ContratoCommandCancelar(ContratoDto Dto);
public sealed record ContratoCommandDelete(int Id);
