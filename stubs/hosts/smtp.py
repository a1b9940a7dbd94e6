"""Stand-in for the companies' SMTP server: accepts every mail (any login) and keeps each one in
mail.jsonl with its sender, recipients, subject and body, readable as text."""
from email import message_from_bytes, policy
from common import keep


class Handler:
    async def handle_DATA(self, server, session, envelope):
        mail = message_from_bytes(envelope.content, policy=policy.default)
        body = mail.get_body(preferencelist=("plain", "html"))
        keep("mail", {"from": envelope.mail_from, "to": list(envelope.rcpt_tos), "subject": str(mail["subject"]),
                      "body": body.get_content() if body else ""})
        return "250 Message accepted"


class Authenticator:
    def __call__(self, server, session, envelope, mechanism, auth_data):
        from aiosmtpd.smtp import AuthResult
        return AuthResult(success=True)


def start(port):
    from aiosmtpd.controller import Controller
    controller = Controller(Handler(), hostname="127.0.0.1", port=port, authenticator=Authenticator(),
                            auth_require_tls=False)
    controller.start()
    return controller
